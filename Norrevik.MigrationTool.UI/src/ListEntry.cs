namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// Wrapper class for an XML tag with a display value.
    /// </summary>
    internal class ListEntry<TagType>
    {
        #region Privates
        /// <summary>
        /// The tag can be any type. It rides along with the entry while the list box shows only the
        /// display text.
        /// </summary>
        private TagType _tag;
        private string _displayValue;
        #endregion Privates

        #region Properties

        /// <summary>
        /// Any object corresponding to an entry in the selection box.
        /// </summary>
        public TagType Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        /// <summary>
        /// The text to display in the entry's box.
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
            set { _displayValue = value; }
        }
        #endregion Properties

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tag">See <link>Tag</link>.</param>
        /// <param name="displayValue">See <link>DisplayValue</link>.</param>
        internal ListEntry(TagType tag, string displayValue)
        {
            _tag = tag;
            _displayValue = displayValue;
        }
        #endregion Construction

        /// <summary>
        /// The object-underyling-ListEntry's ToString()
        /// </summary>
        /// <returns>This list entry's DisplayValue</returns>
        public override string ToString()
        {
            // List controls call ToString to get the text they show, so overriding it makes the
            // list display DisplayValue instead of the type name. A null display value shows as
            // empty text.
            return _displayValue;
        }
    }
}
