/*
 * Collects the fixed strings the deployer shares: web service paths, XML element, attribute and
 * XPath fragments, message formats for errors and logging, the type keywords constructor arguments
 * are parsed by, and the names of default settings. Every member is an internal const, so its
 * value is compiled into each use inside this assembly and the public class serves only as a
 * container. Many are composite format strings whose {0} and {1} placeholders must be filled
 * through string.Format or a formatting overload before use.
 */
namespace Norrevik.DocumentDeployer.Core {
    /// <summary>
    /// Holds a friendly set of constants.  How kind.
    /// </summary>
    public class Constants {
        // Url paths
        internal const string DbxlDocumentServicePath = "/DbxlDocumentService.asmx";
        /// <summary>
        /// Like the path above, each of these starts with a slash and ends in .asmx, the extension
        /// of an ASP.NET web service endpoint.
        /// </summary>
        internal const string DatabaseEnumerationServicePath = "/DatabaseEnumerationService.asmx";
        internal const string DbxlResourcePath = "/DBXLResource.asmx";
        internal const string DbxlAdminPath = "/DbxlAdmin.asmx";
        internal const string AdUserInfoPath = "/ADUserInfo.asmx";

        // Extensions
        internal const string CabExtension = ".cab";

        // Template document name
        internal const string TemplateName = "template.xml";
        internal const string ResultsDocumentInitialXml = "<Results></Results>";

        // Paths
        internal const string ResultsRunPath = "/Results/Run";

        // Element names
        internal const string RunNodeName = "Run";

        // Attribute names
        internal const string NameAttribute = "name";

        // Element names
        internal const string InputElementName = "Input";

        // Xpath expression for looking up documents matching certain parameters.
        internal const string MatchedResultDocuments = "/Results/Run[@name='{0}']/EnumerateDocumentIds[Input/@id='{1}']/ActionResult/Rows/row/DocId";

        internal const string MethodConditionFalseNodeName = "MethodConditionFalse";

        internal const string ActionResultName = "ActionResult";

        // Element name
        internal const string TagName = "Tag";
        /// <summary>
        /// XPath axis step that selects every namespace node in scope on the context element,
        /// including inherited declarations and the built-in xml prefix.
        /// </summary>
        internal const string NamespaceAxis = "namespace::*";

        // DbxlResult document xml
        internal const string DbxlResultDocument = "<DbxlResult>{0}</DbxlResult>";
        /// <summary>
        /// Selects the root element made by formatting DbxlResultDocument, whose {0} takes inner
        /// XML; formatting it with &lt;a/&gt; gives
        /// &lt;DbxlResult&gt;&lt;a/&gt;&lt;/DbxlResult&gt;, and this path then returns that root
        /// once the text is loaded.
        /// </summary>
        internal const string DbxlResultRootPath = "/DbxlResult";
        internal const string TraceResultName = "TraceResult";

        internal const string ResourceName = "ResourceName";

        // BulkEdit 
        internal const string BulkEditResult = "BulkEditResult";

        // ActionResult Document xml.
        internal const string ActionResultDocument = "<ActionResult>{0}</ActionResult>";
        /// <summary>
        /// Same pairing as the DbxlResult constants: ActionResultDocument wraps formatted inner XML
        /// in an ActionResult root, and this path selects that root.
        /// </summary>
        internal const string ActionResultRootPath = "/ActionResult";

        #region Error Strings

        /// <summary>
        /// Error texts for failed operations; those with a {0} expect one detail, such as the
        /// parser message here, while the rest are complete sentences that take no arguments.
        /// </summary>
        internal const string ErrorImportLogBadXml = "Failed to load the specified import log as XML: {0}";
        internal const string ErrorInvalidDbxlUrl = "Invalid Url constructing a DbxlDocumentService instance.";
        internal const string ErrorGetTemplateFailed = "Failed to get template from document type.";
        internal const string ErrorSubmitDocumentFailed = "Failed to submit the document.";
        internal const string ErrorEnumerateDocumentIdsFailed = "Failed to enumerate documents.";
        internal const string ErrorEnumerateDomainsFailed = "Failed to enumerate user's domains.";
        internal const string ErrorEnumerateDomainDocTypesFailed = "Failed to enumerate document types for domain.";
        internal const string ErrorRemoveDocumentFailed = "Failed to remove the document.";
        internal const string ErrorGetDocumentFailed = "Failed to get the document.";
        internal const string ErrorGetDocumentTypeIdFailed = "Failed to retrieve the document type's id.  Please ensure you are using the correct document type name.";
        internal const string ErrorGetListItemsFailed = "Failed to retrieve list items.";
        internal const string ErrorSetDocumentTypeFailed = "Failed to submit the document type.";
        internal const string ErrorGetDocumentTypeFailed = "Failed to get the document type.";
        internal const string ErrorRemoveAllDocumentsFailed = "Failed to remove all documents.";
        internal const string ErrorListResourcesFailed = "Failed to list resources.";
        internal const string ErrorCreateResourceFailed = "Failed to create a new resource.";
        internal const string ErrorGetGlobalResourceFailed = "Failed to retrieve a resource.";
        internal const string ErrorDeleteResourceFailed = "Failed to delete a resource.";
        internal const string ErrorSetResourceXmlFailed = "Failed to set resource xml.";
        internal const string ErrorReshredDocumentFailed = "Failed to reshred the document.";
        internal const string ErrorBulkEditDocumentFailed = "Failed to bulk edit the documents.";
        internal const string ErrorRemoveDocumentTypeFailed = "Failed to remove the document type.";

        // Instantiator errors.
        internal const string ErrorNoClass = "Could not find a class definition matching alias {0}.";
        /// <summary>
        /// Instantiator fills these with the assembly name, source file path or type name it failed
        /// on, and fills ErrorNoClass above with the alias it could not find.
        /// </summary>
        internal const string ErrorAssemblyLoadFailed = "Could not load assembly {0}.";
        internal const string ErrorFileLoadFailed = "Could not load file {0}.";
        internal const string ErrorTypeLoadFailed = "Could not load type {0}.";
        /// <summary>
        /// ErrorUnknownBaseType receives the unrecognised type keyword, ErrorUnknownSpecialValue
        /// the special value that matched no case, and ErrorInvalidBaseType the argument value that
        /// failed to parse.
        /// </summary>
        internal const string ErrorUnknownBaseType = "Unknown argument type: {0}";
        internal const string ErrorUnknownSpecialValue = "Unknown special value: {0}";
        internal const string ErrorInvalidBaseType = "Invalid type for argument '{0}'";

        // general.
        internal const string ErrorConfigFileMissing = "Could not find the config file";
        /// <summary>
        /// Those with {0} and {1} take their arguments in the order the text reads, so
        /// ErrorUndefinedActionParameter takes the parameter name first and the action name second.
        /// </summary>
        internal const string ErrorScenarioLoadFailed = "Failed to load the scenario file from '{0}'";
        internal const string ErrorRunMissing = "Failed to locate run {0}.";
        internal const string ErrorRunNameMissing = "A run exists with no name set.";
        internal const string ErrorUndefinedAction = "Action definition is missing for action {0}.";
        internal const string ErrorUndefinedActionParameter = "Undefined action parameter {0} for action {1}.";
        internal const string ErrorRedefinedActionParameter = "Action parameter {0} for action {1} is defined more than once.";
        internal const string ErrorUnmappedActionParameter = "Action {0} does not specify an expected parameter {1}.";
        internal const string ErrorUndefinedVariable = "Failed to resolve an undefined variable '{0}'.";
        internal const string ErrorInvalidMethodResult = "Method {0} did not return a valid XmlNode.";
        internal const string ErrorMethodNotFound = "Could not find the specified method: {0}.";
        internal const string ErrorXPathEvaluationFailed = "Could not evaluate the following xpath: {0}.";
        internal const string ErrorTemplateNotFound = "Could not locate the template at path {0}.";
        internal const string ErrorUserCancelledCredentials = "Credentials were needed but the user cancelled the credentials prompt.";
        internal const string ErrorInternal = "Internal error has occurred.";
        internal const string ErrorUserRequest = "User-requested exception has occurred: {0}.";
        /// <summary>
        /// Worded as a warning: {0} names the action and {1} the exception, and the text states
        /// that execution continued.
        /// </summary>
        internal const string WarningActionFailed = "Action {0} failed but execution continued, exception: {1}.";
        /// <summary>
        /// Both texts say the arguments come in pairs, so an odd count is the case they describe;
        /// with three mapping arguments one would have no partner.
        /// </summary>
        internal const string ErrorGenerateDocumentInvalidMappings = "GenerateDocuments requires an even number of mapping arguments.";
        internal const string ErrorExecuteActionInvalidParameters = "ExecuteAction requires an even number of elements in the parameters array.";
        internal const string ErrorSaveResourceXmlBadPath = "SaveResourceXmlFromXPath received an xpath that does not evaluate to one node: {0}.";
        #endregion

        #region XML special value prefix strings

        /// <summary>
        /// Together these name the xsi:nil attribute of XML Schema instances, which marks an
        /// element as nil; matching it needs both the local name and this namespace URI.
        /// </summary>
        internal const string NilAttributeName = "nil";
        internal const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
        #endregion

        #region Base type strings

        /// <summary>
        /// Keywords Instantiator compares with a constructor argument's Type. String switch cases
        /// compare ordinally, so only these exact lowercase spellings match, and each pair of
        /// synonyms, bool and boolean or int and integer, parses the same way.
        /// </summary>
        internal const string BaseTypeString = "string";
        internal const string BaseTypeBool = "bool";
        internal const string BaseTypeBoolean = "boolean";
        internal const string BaseTypeInt = "int";
        internal const string BaseTypeInteger = "integer";
        internal const string BaseTypeDouble = "double";

        #endregion

        #region Special types

        /// <summary>
        /// In Instantiator, special passes the value to the named special values, of which only
        /// DBXLRoot is handled, and xpath evaluates the value against the results document.
        /// </summary>
        internal const string TypeSpecial = "special";
        internal const string TypeXPath = "xpath";
        internal const string XPathTrue = "true";
        internal const string XPathFalse = "false";
        internal const string CustomFunctionEnvironment = "Environment";
        #endregion
        
        #region Default values

        /// <summary>
        /// Names of settings and variables rather than their values; SpecialValueDBXLRoot doubles
        /// as the variable name Instantiator gives the variable resolver when a special argument
        /// reads DBXLRoot.
        /// </summary>
        internal const string ScenariosDefaultPath = "Scenarios";
        internal const string SpecialValueDBXLRoot = "DBXLRoot";
        internal const string DefaultValueDocumentDeployerPath = "DocumentDeployerPath";
        internal const string DefaultValueScenariosPath = "ScenariosPath";
        internal const string DefaultValueDBXLUrl = "DBXLUrl";
        internal const string DefaultValueDocumentServiceTimeout = "DocServiceTimeout";
        internal const string DefaultValueEnumerateDBServiceTimeout = "EnumDBTimeout";
        internal const string DefaultValueResourceTimeout = "ResourceTimeout";
        internal const string DefaultValueAdminTimeout = "AdminTimeout";        
        internal const string DefaultValueUsername = "Username";
        internal const string DefaultValuePassword = "Password";

        /// <summary>
        /// Held as a string rather than a number, so any use must parse it first.
        /// </summary>
        internal const string DefaultWebServiceTimeout = "100000";
        #endregion

        #region Debug logging messages

        /// <summary>
        /// Progress messages; each {0} receives the name or id of the item being handled, and
        /// LoggingGeneratingDocument also takes the mapping count as {1}.
        /// </summary>
        internal const string LoggingLoadScenario = "Loading scenario {0}...";
        internal const string LoggingExecutingAction = "Executing action {0}...";
        internal const string LoggingExecutingMethod = "Executing method {0}...";
        internal const string LoggingGeneratingDocument = "Generating document for type {0} with {1} mappings...";
        internal const string LoggingAddingDocument = "Adding document for type {0}...";
        internal const string LoggingEnumeratingDocuments = "Enumerating documents for table {0}...";
        internal const string LoggingEnumerateDomains = "Enumerating domains for user ...";
        internal const string LoggingEnumerateDomainDocTypes = "Enumerating document types for domain ...";
        internal const string LoggingEnumerateDocIdsForDocType = "Enumerating document ids for document type ...";
        internal const string LoggingRemovingDocument = "Removing document with id {0}...";
        internal const string LoggingReshreddingDocument = "Reshredding document with id {0}...";
        internal const string LoggingFailedToRemoveDocument = "Failed to remove document {0}...";
        internal const string LoggingAbortedOperation = "Execution aborted as user request";
        #endregion
    }
}
