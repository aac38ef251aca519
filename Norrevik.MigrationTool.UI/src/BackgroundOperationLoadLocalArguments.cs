using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for loading local document types and domains.
    /// </summary>
    internal class BackgroundOperationLoadLocalArguments : BackgroundOperationBaseArguments
    {
        #region Privates
        /// <summary>
        /// This points at the opt/BizDocs directory, not at a single document type's folder.
        /// </summary>
        private string _exportPath;
        #endregion Privates
        #region Properties

        /// <summary>
        /// The path to the opt/BizDocs directory.
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The service URL.</param>
        /// <param name="exportPath">The export directory (opt/BizDocs).</param>
        internal BackgroundOperationLoadLocalArguments(string dbxlUrl, string exportPath)
            : base(dbxlUrl, null)
        {
            // Only the local path is meaningful for this operation. The URL is still passed to the
            // base class because every argument type carries one, and the base accepts an empty
            // string.
            Type = OperationType.LoadLocalDocumentTypes; // This is the only thing that differs so it's a fixed value
            _exportPath = exportPath;
        }
        #endregion Construction
    }
}
