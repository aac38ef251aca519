using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// Arguments used for operations where the tool communicates with the server.
    /// </summary>
    /// <remarks>
    /// This class specifically handles loading document type lists.
    /// </remarks>
    internal class BackgroundOperationListArguments : BackgroundOperationBaseArguments
    {
        #region Construction
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dbxlUrl">The URL of the DBXL service to contact.</param>
        internal BackgroundOperationListArguments(string dbxlUrl)
            : base(dbxlUrl, null)
        {
            // The base constructor passes a null results document, so ResultsDocument stays null
            // until whoever runs the operation assigns one.
            Type = OperationType.LoadDocumentTypes; // This is the only thing that differs so it's a fixed value
        }
        #endregion Construction
    }
}
