using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for loading domains.
    /// </summary>
    internal class BackgroundOperationDomainArguments : BackgroundOperationBaseArguments
    {
        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the DBXL service.</param>
        internal BackgroundOperationDomainArguments(string dbxlUrl)
            : base(dbxlUrl, null)
        {
            // Like the list arguments, this sets no results document, so ResultsDocument starts
            // out null.
            Type = OperationType.LoadDomains;
        }
        #endregion Construction
    }
}
