using System;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// String constants to use as tokens throughout the program.
    /// </summary>
    internal static class MigrationConstants
    {
        /// <summary>
        /// Indicates the XML option specifying to import/export the mapping.xml.
        /// </summary>
        /// <remarks>
        /// Currently only used when importing/exporting individual document types, not whole domains.
        /// </remarks>
        internal const string OptionMapping = "optionMapping";

        /// <summary>
        /// Indicates the XML option specifying to import/export the taxonomy.xml.
        /// </summary>
        /// <remarks>
        /// Currently only used when importing/exporting individual document types, not whole domains.
        /// </remarks>
        internal const string OptionTaxonomy = "optionTaxonomy";

        /// <summary>
        /// Indicates the XML option specifying to import/export the workflow.xml.
        /// </summary>
        /// <remarks>
        /// Currently only used when importing/exporting individual document types, not whole domains.
        /// </remarks>
        internal const string OptionFlow = "optionFlow";

        /// <summary>
        /// Indicates the XML option specifying to import/export the document.xml.
        /// </summary>
        /// <remarks>
        /// Currently only used when importing/exporting individual document types, not whole domains.
        /// </remarks>
        internal const string OptionDocuments = "optionDocuments";

        /// <summary>
        /// Indicates the DBXL service URL tag.
        /// </summary>
        internal const string DBXLUrl = "DBXLUrl";

        /// <summary>
        /// Indicates the export directory tag.
        /// </summary>
        internal const string ExportRoot = "exportRoot";

        /// <summary>
        /// Indicates the import directory tag.
        /// </summary>
        internal const string ImportRoot = "importRoot";

        /// <summary>
        /// Indicates a boolean evaluating to true.
        /// </summary>
        internal const string TrueString = "true";

        /// <summary>
        /// Indicates the domain ID tag.
        /// </summary>
        internal const string DomainId = "domainId";

        /// <summary>
        /// Indicates the domain name tag.
        /// </summary>
        internal const string DomainName = "domainName";

        /// <summary>
        /// Indicates the doc ID remap path tag.
        /// </summary>
        internal const string DocIdRemapPath = "customRemapPath";

        /// <summary>
        /// Indicates the catalog to use for the doc ID remap.
        /// </summary>
        internal const string InitialCatalog = "initialCatalog";

        /// <summary>
        /// Indicates the option for overriding the connection string.
        /// </summary>
        /// <remarks>Seems unused.</remarks>
        internal const string DoOverrideConnectionString = "doOverrideConnectionString";

        /// <summary>
        /// Indicates the connection string override.
        /// </summary>
        /// <remarks>Seems unused.</remarks>
        internal const string ConnectionStringOverride = "connectionStringOverride";

        /// <summary>
        /// The selection box's value when no domain is selected.
        /// </summary>
        internal const int SelectDomainIndex = -1;
    }
}
