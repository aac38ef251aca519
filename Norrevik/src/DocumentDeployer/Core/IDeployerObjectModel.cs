using System;
using System.Net;
using System.Xml;

using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2;

namespace Norrevik.DocumentDeployer.Core
{
    /// <summary>
    /// The object model handed to every plug-in method as its first argument.
    /// </summary>
    public interface IDeployerObjectModel
    {
        XmlNode XmlContext { get; set; }

        bool CancelCurrentOperation { get; set; }

        XmlDocument GetTemplateFromDocumentType(string docTypeName);

        string AddDocument(string docTypeName, string xml, string name, string author, string description);

        void AddDocument(string docTypeName, string xml, string name,
                         string author, string description, out int docId, out string refId);

        string AddDocumentWithKey(string docTypeName, string xml, string name, string author, string description, string key,
            string keyClientDateTime);

        XmlNode EnumerateDocumentIds(string databaseName, string tableName, string returnColumns, string filterColumns, string filterCriteria);

        XmlNode EnumerateDomains();

        XmlNode EnumerateDomainDocTypes(string groupName);

        XmlNode ListDocumentIdsInDocumentType(long documentTypeId);

        bool RemoveDocument(int docId);

        void SetDocumentType(string docTypeName, string fileName, Byte[] templateBytes);

        void RemoveAllDocuments(string docTypeName);

        XmlDocument GetDocument(int docId, out string name, out string author, out string description);

        DocumentInfo GetDocumentInfo(int docId);

        bool ReshredDocument(int docId);

        long GetDocumentTypeId(Int64? domainId, string documentTypeName);

        XmlNodeList SelectResultNodes(string xpath);

        void LogLine(string logLine, Logging.LoggingLevel loggingLevel);

        XmlNode ExecuteAction(string actionName, params string[] arguments);

        XmlNode ExecuteMethod(string methodDeclaration, params object[] arguments);

        XmlDocument CreateDbxlDocumentWithPI(XmlNode documentNode, int docId, string docType, string name, string author, string description);

        ICredentials GetCredentials(Uri url, string authenticationType);

        string GetAuthenticationType(HttpWebResponse webResponse);

        void SetVariable(string variableName, string variableValue);

        string ResolveXPath(string xpath);

        object ResolveXPathRaw(string xpath);
    }
}
