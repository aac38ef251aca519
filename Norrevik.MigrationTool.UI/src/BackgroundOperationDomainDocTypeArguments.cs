using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// The BOpA for loading a domain's document types.
    /// </summary>
    internal class BackgroundOperationDomainDocTypeArguments : BackgroundOperationBaseArguments
    {
        #region Privates

        private int _selectedDomain;
        private AffectedTab _tab;

        #endregion Privates

        #region Properties

        /// <summary>
        /// The domain ID to list the doc types out of.
        /// </summary>
        public int SelectedDomain
        {
            get { return _selectedDomain; }
            set { _selectedDomain = value; }
        }

        /// <summary>
        /// The tab that matters for this operation.
        /// </summary>
        public AffectedTab Tab
        {
            get { return _tab; }
            private set { _tab = value; }
        }
        #endregion Properties

        #region Construction
        /// <summary>
        /// The tab is fixed at construction because its setter is private, while the domain can
        /// still be changed afterwards through SelectedDomain.
        /// </summary>
        internal BackgroundOperationDomainDocTypeArguments(string dbxlUrl, AffectedTab tab, int selectedDomain)
            : base(dbxlUrl, null)
        {
            Tab = tab;
            // Type is set after Tab here, but the order doesn't matter because neither value
            // depends on the other.
            Type = OperationType.LoadDomainDocTypes;
            _selectedDomain = selectedDomain;
        }
        #endregion Construction
    }
}
