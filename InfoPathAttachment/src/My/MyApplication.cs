namespace InfoPathAttachment.My
{
    using Microsoft.VisualBasic.ApplicationServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [GeneratedCode("MyTemplate", "8.0.0.0")]
    internal class MyApplication : ApplicationBase
    {
        public MyApplication()
        {
        }
    }
}
