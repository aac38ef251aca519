using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for when a document type is exported.
    /// </summary>
    internal class BackgroundOperationExportArguments : BackgroundOperationBaseArguments
    {
        #region Privates
        /// <summary>
        /// This holds the document type's name, which is separate from the display name kept in
        /// _selectedDocTypeName. Both are strings, so swapping them at the call site would compile
        /// without complaint.
        /// </summary>
        private string _selectedDocType;
        private string _exportPath;
        private string _selectedDocTypeName;
        private bool _saveDocuments;
        private bool _saveMapping;
        private bool _saveTaxonomy;
        private bool _saveWorkflow;
        #endregion Privates
        #region Properties

        /// <summary>
        /// The selected document type's name.
        /// </summary>
        public string SelectedDocType
        {
            get { return _selectedDocType; }
            set { _selectedDocType = value; }
        }

        /// <summary>
        /// The path to which the document types shall be exported.
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }

        /// <summary>
        /// The selected document type's display name.
        /// </summary>
        public string SelectedDocTypeName
        {
            get { return _selectedDocTypeName; }
            set { _selectedDocTypeName = value; }
        }

        /// <summary>
        /// Option regarding the document.xml portion.
        /// </summary>
        public bool SaveDocuments
        {
            get { return _saveDocuments; }
            set { _saveDocuments = value; }
        }

        /// <summary>
        /// Option regarding mapping.xml portion.
        /// </summary>
        public bool SaveMapping
        {
            get { return _saveMapping; }
            set { _saveMapping = value; }
        }

        /// <summary>
        /// Option regarding taxonomy.xml portion.
        /// </summary>
        public bool SaveTaxonomy
        {
            get { return _saveTaxonomy; }
            set { _saveTaxonomy = value; }
        }

        /// <summary>
        /// Option regarding workflow.xml portion.
        /// </summary>
        public bool SaveWorkflow
        {
            get { return _saveWorkflow; }
            set { _saveWorkflow = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the service to contact.</param>
        /// <param name="selectedDocType">The name of the document type to export from the server.</param>
        /// <param name="exportPath">The path to save the exported file to.</param>
        /// <param name="selectedDocTypeName">The display name of the document type to export.</param>
        /// <param name="saveDocuments">Whether or not to save the document.xml.</param>
        /// <param name="saveMapping">Whether or not to save the mapping.xml.</param>
        /// <param name="saveTaxonomy">Whether or not to save the taxonomy.xml.</param>
        /// <param name="saveWorkflow">Whether or not to save the workflow.xml.</param>
        internal BackgroundOperationExportArguments(string dbxlUrl, string selectedDocType, string exportPath, string selectedDocTypeName, bool saveDocuments, bool saveMapping, bool saveTaxonomy, bool saveWorkflow)
            : base(dbxlUrl, null)
        {
            // The four save flags are stored independently. No check forces at least one of them
            // to be true, so an export with all four false still carries type Export.
            Type = OperationType.Export; // This is the only thing that differs so it's a fixed value
            _selectedDocType = selectedDocType;
            _exportPath = exportPath;
            // Unlike the other fields, the display name goes through its property setter. That
            // setter only assigns, so the effect is the same.
            SelectedDocTypeName = selectedDocTypeName;
            _saveDocuments = saveDocuments;
            _saveMapping = saveMapping;
            _saveTaxonomy = saveTaxonomy;
            _saveWorkflow = saveWorkflow;
        }
        #endregion Construction
    }
}
