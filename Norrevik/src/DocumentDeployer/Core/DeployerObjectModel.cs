/*
 * Serves as the object model handed to deployment actions. Most document operations pass straight
 * to a DbxlServices instance. XPath queries, variables, logging and nested action or method calls
 * use the results document, variable resolver, logger and scenario held here. The constructor sets
 * only the services and the scenario, so ResultsDocument, VariableResolver, XmlContext and Logging
 * must be assigned through their properties before the members that use them are called. Domain
 * and document-type listings come back as small Rows/row/ID/Name XML fragments.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data.SqlClient;
using System.Net;

using Norrevik.DocumentDeployer.Xml;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2;
using MeldaRix;
using Dbxl5 = Norrevik.DocumentDeployer.Core.Norrevik.Dbxl5;

using Norrevik.Util;

namespace Norrevik.DocumentDeployer.Core
{
    /// <summary>
    /// This is the common set of functions provided to all actions.
    /// Custom actions should use this interface for true portability.
    /// </summary>
    internal class DeployerObjectModel : IDeployerObjectModel
    {
        /// <summary>
        /// SelectResultNodes uses this as its XPath context, SetVariable writes into it, and
        /// ResolveXPath and ResolveXPathRaw evaluate through it.
        /// </summary>
        private VariableResolver _variableResolver;
        private XmlDocument _resultsDocument;
        /// <summary>
        /// Context node whose owner document supplies the element that ExecuteAction returns.
        /// </summary>
        private XmlNode _xmlContext;

        private Logging _logging;
        private DbxlServices _dbxlServices;
        private Scenario _scenario;
        private bool _cancelCurrentOperation;

        internal DbxlServices DbxlServices
        {
            get { return _dbxlServices; }
            private set { _dbxlServices = value; }
        }

        internal Logging Logging
        {
            get { return _logging; }
            set { _logging = value; }
        }

        /// <summary>
        /// Only the services and scenario are set here; the results document, resolver, context
        /// node and logger stay null until assigned.
        /// </summary>
        internal DeployerObjectModel(DbxlServices dbxlServices, Scenario scenario)
        {
            this.DbxlServices = dbxlServices;
            _scenario = scenario;
        }

        internal XmlDocument ResultsDocument
        {
            get { return _resultsDocument; }
            set { _resultsDocument = value; }
        }

        public XmlNode XmlContext
        {
            get { return _xmlContext; }
            set { _xmlContext = value; }
        }


        internal VariableResolver VariableResolver
        {
            get { return _variableResolver; }
            set { _variableResolver = value; }
        }

        #region IDBxlCommandServices Members

        public XmlDocument GetTemplateFromDocumentType(string docTypeName)
        {
            return _dbxlServices.GetTemplateFromDocumentType(docTypeName);
        }

        public string AddDocument(string docTypeName, string xml, string name, string author, string description)
        {
            // Returns only the numeric document id (the pair's Key), formatted with the invariant
            // culture; the reference id in Value is dropped.
            return _dbxlServices.AddDocument(docTypeName, xml, name, author, description).Key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public void AddDocument(string docTypeName, string xml, string name,
                                string author, string description, out int docId, out string refId)
        {
            // The service returns a pair whose Key is the numeric document id and whose Value is
            // the reference id, and both are passed out.
            var returnData = _dbxlServices.AddDocument(docTypeName, xml, name, author, description);
            docId = returnData.Key;
            refId = returnData.Value;
        }

        public XmlNode EnumerateDocumentIds(string databaseName, string tableName, string returnColumns, string filterColumns, string filterCriteria)
        {
            return _dbxlServices.EnumerateDocumentIds(databaseName, tableName, returnColumns, filterColumns, filterCriteria);
        }

        public XmlNode EnumerateDomains()
        {
            // The XML is built as a string, so names go through SecurityElement.Escape to turn
            // characters such as & or < into entities that LoadXml can parse. With no domains the
            // result is an empty Rows element.
            string xml = "<Rows>";

            var domains = _dbxlServices.EnumerateDomains();
            foreach (var domain in domains)
            {
                xml += "<row><ID>" + domain.ID + "</ID>";
                xml += "<Name>" + System.Security.SecurityElement.Escape(domain.Name) + "</Name></row>";
            }

            xml += "</Rows>";
            XmlDocument doc = new XmlDocument();

            doc.LoadXml(xml);
            return doc.SelectSingleNode("/Rows");
        }

        public XmlNode EnumerateDomainDocTypes(string groupName)
        {
            string xml = "<Rows/>";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);

            var nav = doc.DocumentElement.CreateNavigator();
            // Rows are written through an XmlWriter appended under the root element, and that
            // content is committed when the writer is disposed. The root is therefore returned
            // only after the using block ends.
            using (var writer = nav.AppendChild())
            {
                var docTypes = _dbxlServices.EnumerateDomainDocTypes(groupName);
                foreach (var docType in docTypes)
                {
                    writer.WriteStartElement("row");
                    writer.WriteElementString("ID", docType.ID.ToString());
                    writer.WriteElementString("Name", docType.Name);
                    writer.WriteEndElement();
                }
            }
            return doc.DocumentElement;
        }

        public bool RemoveDocument(int docId)
        {
            return _dbxlServices.RemoveDocument(docId);
        }

        public void SetDocumentType(string docTypeName, string fileName, Byte[] templateBytes)
        {
            _dbxlServices.SetDocumentType(docTypeName, fileName, templateBytes);
        }

        public void RemoveAllDocuments(string docTypeName)
        {
            _dbxlServices.RemoveAllDocuments(docTypeName);
        }

        public XmlDocument GetDocument(int docId, out string name, out string author, out string description)
        {
            XmlDocument docXml = _dbxlServices.GetDocument(docId);
            string docType;
            // Name, author and description are read from the Dbxl processing instruction inside
            // the returned XML rather than from a separate service call.
            global::Norrevik.Util.Utilities.GetMetaDataFromDbxlPI(docXml, out docType, out docId, out name, out author, out description);
            return docXml;
        }

        public DocumentInfo GetDocumentInfo(int docId)
        {
            return _dbxlServices.GetDocumentInfo(docId);
        }

        #endregion

        #region IDeployerObjectModel Members

        public XmlNodeList SelectResultNodes(string xpath)
        {
            // Needs both ResultsDocument and VariableResolver assigned, because the resolver is
            // passed as the context for the expression.
            return _resultsDocument.SelectNodes(xpath, _variableResolver);
        }

        public void LogLine(string logLine, Logging.LoggingLevel loggingLevel)
        {
            // Logging is optional; with no logger assigned, lines are dropped.
            if (_logging != null)
                _logging.LogLine(logLine, loggingLevel);
        }

        public XmlNode ExecuteAction(string actionName, params string[] arguments)
        {
            global::Norrevik.DocumentDeployer.Xml.Action action = new global::Norrevik.DocumentDeployer.Xml.Action();
            // The result element is created from XmlContext's owner document, so XmlContext must
            // be set first. The element is not appended anywhere; it is handed to the scenario and
            // then returned.
            XmlNode node = _xmlContext.OwnerDocument.CreateElement("ActionResult");

            action.name = actionName;

            // Arguments alternate name and value. For example ("src", "a.xml", "mode", "copy")
            // becomes two parameters, src=a.xml and mode=copy, and an odd count is rejected before
            // anything runs.
            if (arguments.Length % 2 == 1)
                throw new DeployerCoreException("ExecuteAction requires an even number of elements in the parameters array.");

            action.param = new ActionParam[arguments.Length / 2];

            int parm = 0;
            for (int i = 0; i < arguments.Length; i += 2)
            {
                action.param[parm] = new ActionParam();
                action.param[parm].name = arguments[i];
                action.param[parm].Value = arguments[i + 1];
                parm++;
            }

            _scenario.ExecuteAction(action, node);

            return node;
        }

        public XmlNode ExecuteMethod(string methodDeclaration, params object[] arguments)
        {
            // The declaration needs at least one semicolon. For "A;B" the scenario receives A and
            // B, and any further parts are ignored.
            string[] parms = methodDeclaration.Split(';');
            return _scenario.ExecuteMethod(parms[0], parms[1], arguments);
        }

        public XmlDocument CreateDbxlDocumentWithPI(XmlNode documentNode, int docId, string docType, string name, string author, string description)
        {
            XmlDocument doc = new XmlDocument();
            // The node is copied into a new document through its OuterXml, so adding the
            // processing instruction leaves the source node untouched.
            doc.LoadXml(documentNode.OuterXml);

            // Add the PI with the Document ID.
            global::Norrevik.Util.Utilities.SetDocumentIDToDbxlPI(doc, docId, docType, name, author, description);

            return doc;
        }



        public ICredentials GetCredentials(Uri url, string authenticationType)
        {
            return _dbxlServices.GetCredentials(url, authenticationType);
        }

        public string GetAuthenticationType(HttpWebResponse webResponse)
        {
            return AuthenticationTools.GetAuthenticationType(webResponse);
        }

        public void SetVariable(string variableName, string variableValue)
        {
            _variableResolver.AddVariable(variableName, variableValue);
        }

        public string ResolveXPath(string xpath)
        {
            // Evaluated against the results document, so ResultsDocument must be assigned.
            // ResolveXPathRaw does the same but returns the untyped result instead of a string.
            return _variableResolver.Evaluate(_resultsDocument, xpath);
        }

        public object ResolveXPathRaw(string xpath)
        {
            return _variableResolver.EvaluateRaw(_resultsDocument, xpath);
        }

        /// <summary>
        /// Only stores the flag; nothing in this class reads it.
        /// </summary>
        public bool CancelCurrentOperation
        {
            get
            {
                return _cancelCurrentOperation;
            }
            set
            {
                _cancelCurrentOperation = value;
            }
        }

        public bool ReshredDocument(int docId)
        {
            return _dbxlServices.ReshredDocument(docId);
        }

        public long GetDocumentTypeId(Int64? domainId, string documentTypeName)
        {
            return _dbxlServices.GetDocumentTypeId(domainId, documentTypeName);
        }

        public XmlNode ListDocumentIdsInDocumentType(long documentTypeId)
        {
            // The document type id is sent as a "##"-prefixed string, so 42 becomes "##42", and
            // the largest int, "2147483647", is given as the row limit.
            var docTypeId = "##" + documentTypeId;
            var top = int.MaxValue.ToString();
            return _dbxlServices.GetListItems(docTypeId, null, null, null, top, null);
        }

        public string AddDocumentWithKey(string docTypeName, string xml, string name, string author, string description, string key,
            string keyClientDateTime)
        {
            // Only the Key of the returned pair is passed back, as a string; key and
            // keyClientDateTime go to the service unchanged.
            return _dbxlServices.AddDocumentWithKey(xml, docTypeName, key, keyClientDateTime, name, author, description).Key.ToString();
        }
        #endregion
    }
}
