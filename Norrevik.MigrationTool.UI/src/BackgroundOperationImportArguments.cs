using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for importing a document type.
    /// </summary>
    internal class BackgroundOperationImportArguments : BackgroundOperationBaseArguments
    {
        #region Privates
        /// <summary>
        /// This is a document type Name, not a Display Name, and it may be an empty string.
        /// </summary>
        private string _selectedDocType;
        /// <summary>
        /// The domain ID is kept as a string here, whereas the domain-based argument classes hold
        /// it as an int. Any comparison between the two needs a conversion.
        /// </summary>
        private string _selectedDomainId;
        private string _importPath;
        private bool _importDocuments;
        private bool _importMapping;
        private bool _importTaxonomy;
        private bool _importWorkflow;
        /// <summary>
        /// The server and catalog are used only for the document remap. They are passed straight
        /// through with no validation.
        /// </summary>
        private string _databaseServer;
        private string _initialCatalog;
        #endregion Privates
        #region Properties

        /// <summary>
        /// The selected document type to import into.
        /// </summary>
        /// <remarks>
        /// This is a document type Name, NOT Display Name, and may be an empty string.
        /// </remarks>
        public string SelectedDocType
        {
            get { return _selectedDocType; }
            set { _selectedDocType = value; }
        }

        /// <summary>
        /// The selected domain to import into.
        /// </summary>
        public string SelectedDomainId
        {
            get { return _selectedDomainId; }
            set { _selectedDomainId = value; }
        }

        /// <summary>
        /// The path from which to import the XML documents.
        /// </summary>
        public string ImportPath
        {
            get { return _importPath; }
            set { _importPath = value; }
        }

        /// <summary>
        /// The option relating to importing the document.xml portion.
        /// </summary>
        public bool ImportDocuments
        {
            get { return _importDocuments; }
            set { _importDocuments = value; }
        }

        /// <summary>
        /// The option relating to importing the mapping.xml portion.
        /// </summary>
        public bool ImportMapping
        {
            get { return _importMapping; }
            set { _importMapping = value; }
        }

        /// <summary>
        /// The option relating to importing the taxonomy portion.
        /// </summary>
        public bool ImportTaxonomy
        {
            get { return _importTaxonomy; }
            set { _importTaxonomy = value; }
        }

        /// <summary>
        /// The option relating to importing the workflow portion.
        /// </summary>
        public bool ImportWorkflow
        {
            get { return _importWorkflow; }
            set { _importWorkflow = value; }
        }

        /// <summary>
        /// The SQL server to connect to.
        /// </summary>
        public string DatabaseServer
        {
            get { return _databaseServer; }
            set { _databaseServer = value; }
        }

        /// <summary>
        /// The initial catalog to use.
        /// </summary>
        public string InitialCatalog
        {
            get { return _initialCatalog; }
            set { _initialCatalog = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the service to talk to.</param>
        /// <param name="selectedDocType">The name of the document type to import into.  This is a document type <b>Name</b>, NOT Display Name</param>
        /// <param name="selectedDomainId">The selected domain ID to import into.</param>
        /// <param name="importPath">The path from which to read the XML documents.</param>
        /// <param name="importDocuments">The option for importing the document.xml portion.</param>
        /// <param name="importMapping">The option for importing the mapping.xml portion.</param>
        /// <param name="importTaxonomy">The option for importing the taxonomy.xml portion.</param>
        /// <param name="importWorkflow">The option for importing the workflow.xml portion.</param>
        /// <param name="databaseServer">The SQL server to connect to for the document remap.</param>
        /// <param name="initialCatalog">The initial catalog to use for the document remap.</param>
        internal BackgroundOperationImportArguments(string dbxlUrl, string selectedDocType, string selectedDomainId, string importPath, bool importDocuments, bool importMapping, bool importTaxonomy, bool importWorkflow, string databaseServer, string initialCatalog)
            : base(dbxlUrl, null)
        {
            // As with export, the four import flags are independent of each other. All four may be
            // false.
            Type = OperationType.Import;
            _selectedDocType = selectedDocType;
            _selectedDomainId = selectedDomainId;
            _importPath = importPath;
            _importDocuments = importDocuments;
            _importMapping = importMapping;
            _importTaxonomy = importTaxonomy;
            _importWorkflow = importWorkflow;
            // The defaults for these two values are "(LOCAL)" and "NorrevikUtility", taken from
            // Settings. The constructor itself stores whatever it is given.
            _databaseServer = databaseServer;
            _initialCatalog = initialCatalog;
        }
        #endregion Construction
    }
}
