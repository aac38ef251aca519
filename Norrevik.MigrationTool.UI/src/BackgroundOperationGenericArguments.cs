using System.Collections.Generic;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for generic migration scenarios.
    /// </summary>
    internal class BackgroundOperationGenericArguments : BackgroundOperationBaseArguments
    {
        #region Privates
        /// <summary>
        /// The list reference is stored as given, not copied. Changes the caller makes to that list
        /// afterwards are visible here, and a null list is stored as null.
        /// </summary>
        private List<Variable> _variables;
        private string _scenarioPath;
        private string _runName;
        /// <summary>
        /// This only carries the option through to the scenario runner. Nothing in this class acts
        /// on it.
        /// </summary>
        private bool _reuseResults;
        #endregion Privates
        #region Properties

        /// <summary>
        /// The list of variables to assign.
        /// </summary>
        internal List<Variable> Variables
        {
            get { return _variables; }
            set { _variables = value; }
        }

        /// <summary>
        /// The path to the scenario file.
        /// </summary>
        public string ScenarioPath
        {
            get { return _scenarioPath; }
            set { _scenarioPath = value; }
        }

        /// <summary>
        /// The name of the run.
        /// </summary>
        public string RunName
        {
            get { return _runName; }
            set { _runName = value; }
        }

        /// <summary>
        /// The reuse results option.
        /// </summary>
        public bool ReuseResults
        {
            get { return _reuseResults; }
            set { _reuseResults = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the service to contact.</param>
        /// <param name="variables">The list of variables.</param>
        /// <param name="scenarioPath">The path to the scenario file.</param>
        /// <param name="runName">The name of the run.</param>
        /// <param name="reuseResults">The reuse results option.</param>
        internal BackgroundOperationGenericArguments(string dbxlUrl, List<Variable> variables, string scenarioPath, string runName, bool reuseResults)
            : base(dbxlUrl, null)
        {
            // Variables are stored before Type is set, but the order has no effect because the
            // assignments are independent of each other.
            _variables = variables;
            Type = OperationType.Generic;
            _scenarioPath = scenarioPath;
            _runName = runName;
            _reuseResults = reuseResults;
        }
        #endregion Construction
    }
}
