using System;
using System.Xml;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The base class for all background operations.  This houses all member data that is accessed in every operation.
    /// </summary>
    internal abstract class BackgroundOperationBaseArguments
    {
        #region Privates
        private object _tag;
        private OperationType _operationType;
        private string _dbxlUrl;
        private XmlDocument _resultsDocument;
        private OperationStatus _status;
        #endregion Privates

        #region Properties

        /// <summary>
        /// A container for a generic object.
        /// </summary>
        /// <remarks>
        /// This may not be used by all operations.
        /// </remarks>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// The type of operation to perform.
        /// </summary>
        internal OperationType Type
        {
            get { return _operationType; }
            set { _operationType = value; }
        }

        /// <summary>
        /// The URL of the DBXL service to contact.
        /// </summary>
        public string DbxlUrl
        {
            get { return _dbxlUrl; }
            set { _dbxlUrl = value; }
        }

        /// <summary>
        /// The document returned as the result of an operation.
        /// </summary>
        public XmlDocument ResultsDocument
        {
            get { return _resultsDocument; }
            set { _resultsDocument = value; }
        }

        /// <summary>
        /// The status of the operation as returned by the background thread.
        /// </summary>
        /// <remarks><i>This is pretty much unused.</i></remarks>
        public OperationStatus Status
        {
            get { return _status; }
            set { _status = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the service to contact.  This may be an empty string.</param>
        /// <param name="resultsDocument">The results document to return.  This may be null.</param>
        public BackgroundOperationBaseArguments(string dbxlUrl, XmlDocument resultsDocument)
        {
            // dbxlUrl may be an empty string and resultsDocument may be null. Nothing here checks
            // either one.
            _dbxlUrl = dbxlUrl;
            _resultsDocument = resultsDocument;
            // Status begins as Success, so an operation that never sets Status is reported as
            // having succeeded.
            _status = OperationStatus.Success;
        }
        #endregion Construction

        #region Enum declarations

        /// <summary>
        /// Used by the heartbeat to determine if there are changes to a UI element.
        /// </summary>
        [Flags]
        internal enum AffectedTab
        {
            None = 0x00,
            Import = 0x01,
            Export = 0x02,
            OtherOperations = 0x04,
        }

        /// <summary>
        /// Used by the background thread to indicate what operation it needs to perform.
        /// </summary>
        internal enum OperationType
        {
            LoadDocumentTypes,
            Export,
            LoadLocalDocumentTypes,
            Import,
            Generic,
            LoadDomains,
            LoadDomainDocTypes,
            ExportDomain,
        }

        /// <summary>
        /// Cancelled is a separate value from Failure, so a cancelled run is not reported as a
        /// failure.
        /// </summary>
        internal enum OperationStatus
        {
            Success,
            Failure,
            Cancelled,
        }
        #endregion Enum declarations
    }
}
