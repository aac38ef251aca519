namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// A named value assigned in a generic migration scenario.
    /// </summary>
    internal class Variable
    {
        /// <summary>
        /// The name of the variable.
        /// </summary>
        public string Name;

        /// <summary>
        /// The value of the variable.
        /// </summary>
        public object Value;

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">The name of the variable.</param>
        /// <param name="value">The value of the variable.</param>
        public Variable(string name, object value)
        {
            // Nothing checks the name for duplicates. If two variables share a name, both are
            // kept.
            Name = name;
            // Value is an untyped object, so the scenario that reads it must cast to whatever type
            // it expects.
            Value = value;
        }
        #endregion Construction
    }
}
