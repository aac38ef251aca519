namespace InfoPathAttachment.My
{
    using Microsoft.VisualBasic.Devices;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;

    [GeneratedCode("MyTemplate", "8.0.0.0"), EditorBrowsable(EditorBrowsableState.Never)]
    internal class MyComputer : global::Microsoft.VisualBasic.Devices.Computer
    {
        [DebuggerHidden, EditorBrowsable(EditorBrowsableState.Never)]
        public MyComputer()
        {
        }

    }
}
