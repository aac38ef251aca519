using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for the domain export operation.
    /// </summary>
    internal class BackgroundOperationDomainExportArguments : BackgroundOperationBaseArguments
    {
        #region Privates
        private string _domainName;
        private int _domainId;
        private string _exportPath;
        #endregion Privates

        #region Properties
        /// <summary>
        /// The name of the exported domain.  No effect on import.
        /// </summary>
        public string DomainName
        {
            get { return _domainName; }
            set { _domainName = value; }
        }

        /// <summary>
        /// The domain ID to export.
        /// </summary>
        public int DomainId
        {
            get { return _domainId; }
            set { _domainId = value; }
        }

        /// <summary>
        /// The path to which to export the domain.
        /// </summary>
        public string ExportPath
        {
            get { return _exportPath; }
            set { _exportPath = value; }
        }

        /// <summary>
        /// The stages run in declaration order: first Start, then listing the doctypes, then having
        /// listed them, then exporting them. The field starts at Start because that is the enum's
        /// zero value.
        /// </summary>
        internal enum ExportState
        {
            Start,
            ListingDoctypes,
            DoctypesListed,
            ExportingDoctypes,
        }

        /// <summary>
        /// This is a public field rather than a property, so the background worker can advance it
        /// in place as the domain export moves through its stages.
        /// </summary>
        internal ExportState State;
        #endregion Properties

        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the service to talk to.</param>
        /// <param name="domainName">The name of the domain to export.  Again, no effect on import.</param>
        /// <param name="domainId">The domain ID of the domain to export.</param>
        /// <param name="exportPath">The path to which to export the domain.</param>
        internal BackgroundOperationDomainExportArguments(string dbxlUrl, string domainName, int domainId, string exportPath)
            : base(dbxlUrl, null)
        {
            Type = OperationType.ExportDomain;
            DomainName = domainName;
            DomainId = domainId;
            ExportPath = exportPath;
            // Unlike the other argument types, this one always begins with an empty XmlDocument,
            // never null. Results gathered across the export stages can therefore be added to it
            // without a null check.
            ResultsDocument = new System.Xml.XmlDocument();
        }
        #endregion Construction
    }
}
