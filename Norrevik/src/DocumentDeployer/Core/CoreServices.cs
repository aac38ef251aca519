/*
 * Runs the deployer's document, resource and document-type operations against an
 * IDeployerObjectModel, and each public method turns string arguments into one call or a short
 * sequence of calls. Most methods wrap their outcome in a detached `<DbxlResult>` element, holding
 * a count, an id or a fixed 0. Document generation loads a template, either by document type or
 * from a file. It then applies pairs of destination XPath and value in order, writing each value
 * as inner XML. The batch remove and reshred methods walk nodes selected from earlier results,
 * parse each node's text as an integer document id, and check CancelCurrentOperation before each
 * one. Resource and document-type methods cast the object model to DeployerObjectModel to reach
 * DbxlServices, so any other implementation fails with InvalidCastException.
 */
#region namespace using statements 
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using static Norrevik.DocumentDeployer.Core.Logging;
using Norrevik.DocumentDeployer.Core;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl4;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2;
using System.Xml.Serialization;
#endregion

namespace Norrevik.DocumentDeployer.Core
{
    public class CoreServices
    {
        #region private methods

        /// <summary>
        /// Fills templateDocument in place and returns that same node, taking mappings as
        /// (destination XPath, value) pairs in order. For example, ("//my:Title", "Q1") replaces
        /// the content of the first matching Title with Q1. A destination that matches nothing is
        /// skipped without error.
        /// </summary>
        private XmlNode GenerateDocument(IDeployerObjectModel objectModel, XmlNode templateDocument, params string[] mappings)
        {
            // The manager starts empty and is filled from the template's own namespace
            // declarations, so mapping XPaths can use the template's prefixes.
            XmlNamespaceManager manager = new XmlNamespaceManager(new NameTable());
            // templateDocument may be a whole document or a node inside one (UpdateXmlNode passes
            // result nodes), so namespaces are read from the owning document in the second case.
            XmlDocument templateOwnerDocument = templateDocument as XmlDocument;

            if (templateOwnerDocument == null)
                templateOwnerDocument = templateDocument.OwnerDocument;

            if (templateOwnerDocument != null)
            {
                // Every in-scope namespace node of the root's first child gives a prefix and URI,
                // including those declared on the root itself.
                foreach (XmlNode node in templateOwnerDocument.DocumentElement.ChildNodes[0].SelectNodes("namespace::*"))
                    manager.AddNamespace(node.LocalName, node.Value);
            }

            // The pair check runs before any node is changed, so an odd list such as three strings
            // throws and leaves the template untouched.
            if (mappings.Length % 2 == 1)
                throw new DeployerCoreException("GenerateDocuments requires an even number of mapping arguments.");

            for (int i = 0; i < mappings.Length; i += 2)
            {
                string xpathDest = mappings[i];
                string xpathSrcValue = mappings[i + 1];

                // The path is evaluated against templateDocument, so for a node passed by
                // UpdateXmlNode a relative path starts at that node.
                XmlNode dest = templateDocument.SelectSingleNode(xpathDest, manager);

                if (dest != null)
                {
                    // An element marked with xsi:nil may not have content, so the marker is
                    // dropped when a non-empty value is written to an element. An empty value
                    // leaves the marker in place.
                    if (dest.NodeType != XmlNodeType.Attribute && xpathSrcValue.Length > 0) // hackish, but should work
                    {
                        XmlAttribute nilAttribute = dest.Attributes["nil", "http://www.w3.org/2001/XMLSchema-instance"];
                        if (nilAttribute != null)
                            dest.Attributes.Remove(nilAttribute);
                    }
                    // The value is parsed as markup, so "<b>x</b>" creates a child element, and
                    // text that is not well-formed makes InnerXml throw XmlException.
                    dest.InnerXml = xpathSrcValue;
                }
            }

            return templateDocument;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Fetches the template registered for the document type and fills it. The logged count is
        /// the number of strings, not pairs, so two mappings log as 4.
        /// </summary>
        public XmlNode GenerateDocument(IDeployerObjectModel objectModel, string docTypeName, params string[] mappings)
        {
            objectModel.LogLine(string.Format("Generating document for type {0} with {1} mappings...", docTypeName, mappings.Length), LoggingLevel.Verbose);
            XmlDocument template = objectModel.GetTemplateFromDocumentType(docTypeName);
            return this.GenerateDocument(objectModel, template, mappings);
        }

        /// <summary>
        /// Loads the template from a file path instead of from a document type, then fills it the
        /// same way.
        /// </summary>
        public XmlNode GenerateDocumentFromTemplate(IDeployerObjectModel objectModel, string templatePath, params string[] mappings)
        {
            XmlDocument template = new XmlDocument();
            template.Load(templatePath);
            return this.GenerateDocument(objectModel, template, mappings);
        }

        /// <summary>
        /// Sends the root's full outer XML to the object model and wraps whatever string it
        /// returns. That string is parsed as markup inside `&lt;DbxlResult&gt;`, so "42" yields
        /// `&lt;DbxlResult&gt;42&lt;/DbxlResult&gt;`, and text that is not well-formed throws on
        /// LoadXml.
        /// </summary>
        public XmlNode AddDocument(IDeployerObjectModel objectModel, string docTypeName, XmlNode xmlRoot, string name, string author, string description)
        {
            objectModel.LogLine(string.Format("Adding document for type {0}...", docTypeName), LoggingLevel.Verbose);
            string resultXml = objectModel.AddDocument(docTypeName, xmlRoot.OuterXml, name, author, description);
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", resultXml));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Reads the template bytes and registers them under the document type with only the file
        /// name, with its directory dropped.
        /// </summary>
        public XmlNode SetDocumentType(IDeployerObjectModel objectModel, string docTypeName, string filePath)
        {
            byte[] content = null;
            try
            {
                content = File.ReadAllBytes(filePath);
            }
            catch (FileNotFoundException ex)
            {
                // Only a missing file is reworded. Other IO errors, such as a missing directory,
                // propagate unchanged.
                throw new DeployerCoreException("Could not locate the template at path {0}.", ex, filePath);
            }
            string fileName = Path.GetFileName(filePath);
            objectModel.SetDocumentType(docTypeName, fileName, content);
           
            XmlDocument resultDoc = new XmlDocument();
            // Operations with no count to report return the fixed value 0 inside the result
            // element.
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        public XmlNode EnumerateDocumentIds(IDeployerObjectModel objectModel, string databaseName, string tableName, string returnColumns, string filterColumns, string filterCriteria)
        {
            objectModel.LogLine(string.Format("Enumerating documents for table {0}...", tableName), LoggingLevel.Verbose);
            return objectModel.EnumerateDocumentIds(databaseName, tableName, returnColumns, filterColumns, filterCriteria);
        }

        /// <summary>
        /// Takes the document-type id as text and requires it to parse as a long before the object
        /// model is called.
        /// </summary>
        public XmlNode EnumerateDocIdsForDocType(IDeployerObjectModel objectModel, string documentTypeId)
        {
            objectModel.LogLine(string.Format("Enumerating document ids for document type ..."), LoggingLevel.Verbose);

            long docTypeId;

            if (!long.TryParse(documentTypeId, out docTypeId))
            {
                throw new DeployerCoreException("Invalid document type id in EnumerateDocIdsForDocType: '{0}'", documentTypeId);
            }

            return objectModel.ListDocumentIdsInDocumentType(docTypeId);
        }

        public XmlNode EnumerateDomains(IDeployerObjectModel objectModel)
        {
            objectModel.LogLine(string.Format("Enumerating domains for user ..."), LoggingLevel.Verbose);

            return objectModel.EnumerateDomains();
        }

        public XmlNode EnumerateDomainDocTypes(IDeployerObjectModel objectModel, string domainId)
        {
            objectModel.LogLine(string.Format("Enumerating document types for domain ..."), LoggingLevel.Verbose);

            return objectModel.EnumerateDomainDocTypes(domainId);
        }

        /// <summary>
        /// Removes the documents whose ids were listed by an earlier EnumerateDocumentIds action,
        /// matched by run name and action id in the results tree. A failed removal is logged at
        /// Errors level and the loop moves on. The result holds the count of successful removals
        /// only.
        /// </summary>
        public XmlNode RemoveMatchedDocuments(IDeployerObjectModel objectModel, string runName, string actionId)
        {
            int removed = 0;
            // Both names pass through XPathLiteral, so a run name such as it's becomes "it's" and
            // does not end the string literal early.
            foreach (XmlNode node in objectModel.SelectResultNodes("/Results/Run[@name=" + XPathLiteral(runName) + "]/EnumerateDocumentIds[Input/@id=" + XPathLiteral(actionId) + "]/ActionResult/Rows/row/DocId"))
            {
                // Cancellation is checked before each document. Documents already removed stay
                // removed, and the count returned covers them.
                if (objectModel.CancelCurrentOperation)
                {
                    objectModel.LogLine("Execution aborted as user request", LoggingLevel.Normal);
                    break;
                }

                int docId = -1;

                // Text that is not an integer, or that lies outside the int range, is skipped
                // without a log line.
                if (int.TryParse(node.InnerText, out docId))
                {
                    try
                    {
                        objectModel.LogLine(string.Format("Removing document with id {0}...", docId), LoggingLevel.Normal);
                        objectModel.RemoveDocument(docId);
                        removed++;
                    }
                    catch (Exception)
                    {
                        objectModel.LogLine(string.Format("Failed to remove document {0}...", docId), LoggingLevel.Errors);
                    }
                }
            }
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", removed));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Quotes a value as an XPath string literal: in apostrophes, in quotation marks when it
        /// holds an apostrophe, and through concat() when it holds both.
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // For a value holding both quote kinds, a'b"c becomes concat('a', "'", 'b"c'), because
            // each apostrophe is split out into its own double-quoted piece.
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Removes the documents whose ids are the text of the nodes selected by a caller-supplied
        /// XPath. Here an exception from RemoveDocument is not caught, so it ends the batch and no
        /// count is returned for documents already removed.
        /// </summary>
        public XmlNode RemoveMatchedDocuments(IDeployerObjectModel objectModel, string matchedDocumentsXPath)
        {
            int removed = 0;

            foreach (XmlNode node in objectModel.SelectResultNodes(matchedDocumentsXPath))
            {
                if (objectModel.CancelCurrentOperation)
                {
                    objectModel.LogLine("Execution aborted as user request", LoggingLevel.Normal);
                    break;
                }

                int docId = -1;

                if (int.TryParse(node.InnerText, out docId))
                {
                    objectModel.LogLine(string.Format("Removing document with id {0}...", docId), LoggingLevel.Normal);
                    objectModel.RemoveDocument(docId);
                    removed++;
                }
            }

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", removed));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Removes a single document after checking that its id parses as an int, and throws
        /// DeployerCoreException otherwise.
        /// </summary>
        public XmlNode RemoveDocument(IDeployerObjectModel objectModel, string documentId)
        {
            int docId = -1;

            if (int.TryParse(documentId, out docId))
            {
                objectModel.LogLine(string.Format("Removing document with id {0}...", docId), LoggingLevel.Normal);
                objectModel.RemoveDocument(docId);
            }
            else
            {
                throw new DeployerCoreException("Invalid document id in RemoveDocument: '{0}'", documentId);
            }

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Passes the action name and arguments straight to the object model and returns its result
        /// as is.
        /// </summary>
        public XmlNode ExecuteAction(IDeployerObjectModel objectModel, string actionName, params string[] arguments)
        {
            return objectModel.ExecuteAction(actionName, arguments);
        }

        /// <summary>
        /// Hands the whole removal to the object model and reports 0, whatever number of documents
        /// was removed.
        /// </summary>
        public XmlNode RemoveAllDocuments(IDeployerObjectModel objectModel, string docTypeName)
        {
            objectModel.RemoveAllDocuments(docTypeName);
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Logs each argument and echoes it as a TraceResult child in argument order, so no
        /// arguments give an empty `&lt;DbxlResult/&gt;`. InnerText escapes markup, so arguments
        /// come back as literal text.
        /// </summary>
        public XmlNode Trace(IDeployerObjectModel objectModel, params string[] arguments)
        {
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", string.Empty));
            XmlNode results = resultDoc.SelectSingleNode("/DbxlResult");

            foreach (string item in arguments)
            {
                objectModel.LogLine(item, LoggingLevel.Normal);
                XmlNode traceResult = resultDoc.CreateElement("TraceResult");
                traceResult.InnerText = item;
                results.AppendChild(traceResult);
            }

            return results;
        }

        /// <summary>
        /// Fetches the document and saves it as `&lt;documentId&gt;.xml` under targetFolderPath,
        /// creating the folder, and any missing parent folders, first. The file name uses the id
        /// text as given, so "0042" is written to 0042.xml while 42 is sent to GetDocument.
        /// </summary>
        public XmlNode DownloadDocument(IDeployerObjectModel objectModel, string documentId, string targetFolderPath)
        {
            int docId = -1;

            if (int.TryParse(documentId, out docId))
            {
                string docTypeName;
                string docAuthor;
                string docDescription;

                XmlNode document = objectModel.GetDocument(docId, out docTypeName, out docAuthor, out docDescription);
                XmlDocument srcDoc = new XmlDocument();
                // Re-parsing the outer XML into a fresh XmlDocument lets Save write the node as a
                // standalone document.
                srcDoc.LoadXml(document.OuterXml);

                if (!Directory.Exists(targetFolderPath))
                    Directory.CreateDirectory(targetFolderPath);

                string downloadedPath = Path.Combine(targetFolderPath, documentId + ".xml");
                srcDoc.Save(downloadedPath);
            }
            else
            {
                throw new DeployerCoreException("Invalid document id in DownloadDocument: '{0}'", documentId);
            }

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", documentId));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Stores the value through the object model and reports 0.
        /// </summary>
        public XmlNode SetVariable(IDeployerObjectModel objectModel, string variableName, string variableValue)
        {
            objectModel.SetVariable(variableName, variableValue);
            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Evaluates expression with variables and Environment() available, and treats a boolean or
        /// a node-set as the test. A boolean true passes with the result "true". A non-empty
        /// node-set passes with the string value of its first node, so "//Status" whose first match
        /// reads Done stores Done. On success the result is stored in variableName.
        /// </summary>
        public XmlNode Assert(IDeployerObjectModel objectModel, string expression, string errorMessage, string variableName)
        {
            bool failed = false;
            bool evaluated = false;
            string assertionResult = string.Empty;

            object assertionObject = objectModel.ResolveXPathRaw(expression);

            // A boxed bool unboxes through as bool?, while numbers and strings give null here and
            // fall through to the node-set check.
            bool? assertionValue = assertionObject as bool?;

            if (assertionValue.HasValue)
            {
                evaluated = true;
                if (assertionValue != true)
                    failed = true;
                else
                    assertionResult = "true";
            }

            if (!evaluated)
            {
                XPathNodeIterator nodeSetAssertion = assertionObject as XPathNodeIterator;

                if (nodeSetAssertion != null)
                {
                    evaluated = true;
                    if (nodeSetAssertion.MoveNext())
                        assertionResult = nodeSetAssertion.Current.Value;
                    else 
                        failed = true;
                }

            }

            // Numbers and strings count as neither outcome, so an expression such as count(//x)
            // must be written as a comparison, like count(//x) > 0.
            if (!evaluated)
                throw new DeployerCoreException("Unable to perform assertion.  Expression {0} does not evaluate to a node set or boolean value.", expression);

            // A false boolean or an empty node-set ends up here. errorMessage goes through
            // string.Format, so literal braces in it must be doubled.
            if (failed)
                throw new DeployerCoreException(errorMessage);

            objectModel.SetVariable(variableName, assertionResult);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Never returns. It always throws, carrying the message.
        /// </summary>
        public XmlNode FailExecution(IDeployerObjectModel objectModel, string message)
        {
            throw new DeployerCoreException("User-requested exception has occurred: {0}.", message);
        }

        /// <summary>
        /// Reshreds one document and reports a DeployerCoreException inside the result instead of
        /// throwing it. The error becomes an ExceptionData child, and other exception types
        /// propagate. An id that is not an integer does nothing and still returns
        /// `&lt;DbxlResult&gt;0&lt;/DbxlResult&gt;`.
        /// </summary>
        public XmlNode ReshredDocument(IDeployerObjectModel objectModel, string docIdValue)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            XmlNode currentNode = doc.SelectSingleNode("/DbxlResult");

            int docId = -1;

            if (int.TryParse(docIdValue, out docId))
            {
                objectModel.LogLine(string.Format("Reshredding document with id {0}...", docId), LoggingLevel.Normal);

                try
                {
                    objectModel.ReshredDocument(docId);
                }
                catch (DeployerCoreException ex)
                {
                    objectModel.LogLine(ex.Message, LoggingLevel.Warning);

                    System.Text.StringBuilder exceptionList = new System.Text.StringBuilder();
                    exceptionList.AppendFormat("{0} ({1})", ex.Message, ex.StackTrace);

                    Exception innerEx;
                    // Each inner exception adds one line, holding its message and stack trace,
                    // below the outer exception's line.
                    for (innerEx = ex.InnerException; innerEx != null; innerEx = innerEx.InnerException)
                        exceptionList.AppendFormat("{0}{1} ({2})", System.Environment.NewLine, innerEx.Message, innerEx.StackTrace);

                    XmlNode exceptionNode = currentNode.OwnerDocument.CreateElement("ExceptionData");
                    exceptionNode.InnerText = exceptionList.ToString();
                    currentNode.AppendChild(exceptionNode);
                }             
           }

            return currentNode;
        }

        /// <summary>
        /// Reshreds every document whose id is the text of a node the XPath selects. A
        /// DeployerCoreException is logged as a warning and skipped, while any other exception ends
        /// the batch. The count covers successes only.
        /// </summary>
        public XmlNode ReshredMatchedDocuments(IDeployerObjectModel objectModel, string matchedDocumentsXPath)
        {
            int reshredded = 0;

            foreach (XmlNode node in objectModel.SelectResultNodes(matchedDocumentsXPath))
            {
                if (objectModel.CancelCurrentOperation)
                {
                    objectModel.LogLine("Execution aborted as user request", LoggingLevel.Normal);
                    break;
                }

                int docId = -1;

                if (int.TryParse(node.InnerText, out docId))
                {
                    objectModel.LogLine(string.Format("Reshredding document with id {0}...", docId), LoggingLevel.Normal);

                    try
                    {
                        objectModel.ReshredDocument(docId);
                        reshredded++;
                    }
                    catch(DeployerCoreException ex)
                    {
                        objectModel.LogLine(ex.Message, LoggingLevel.Warning);
                    }
                }
            }

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", reshredded));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Lists the resource names for the document type, one ResourceName child per name, in the
        /// order DbxlServices returns them.
        /// </summary>
        public XmlNode ListResources(IDeployerObjectModel objectModel, string docTypeName)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", string.Empty));
            XmlNode currentNode = doc.SelectSingleNode("/DbxlResult");
            XmlNode node;

            foreach (String resourceName in deployerObjectModel.DbxlServices.ListResources(docTypeName))
            {
                node = doc.CreateElement("ResourceName");
                node.InnerText = resourceName;
                currentNode.AppendChild(node);
            }

            return currentNode;
        }

        /// <summary>
        /// Creates the named global resource through DbxlServices and reports 0.
        /// </summary>
        public XmlNode CreateGlobalResource(IDeployerObjectModel objectModel, string docTypeName, string resourceName, string description)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;

            deployerObjectModel.DbxlServices.CreateGlobalResource(docTypeName, resourceName, description);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Fetches a global resource and saves it to exportPath, creating the containing folder
        /// when it does not exist.
        /// </summary>
        public XmlNode ExportGlobalResource(IDeployerObjectModel objectModel, string docTypeName, string resourceName, string exportPath)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;
            XmlDocument resourceXml = deployerObjectModel.DbxlServices.GetGlobalResource(docTypeName, resourceName);

            // A bare file name has an empty directory part, so no folder is created and the file
            // goes to the current directory.
            string directory = Path.GetDirectoryName(exportPath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            resourceXml.Save(exportPath);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            // DocumentElement is the same `<DbxlResult>` node that the other methods select by
            // path.
            return resultDoc.DocumentElement;
        }

        /// <summary>
        /// Deletes the named resource from the document type through DbxlServices and reports 0.
        /// </summary>
        public XmlNode RemoveResource(IDeployerObjectModel objectModel, string docTypeName, string resourceName)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;

            deployerObjectModel.DbxlServices.RemoveResource(docTypeName, resourceName);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Shared by both public save overloads, which differ only in where the XmlDocument comes
        /// from.
        /// </summary>
        private XmlNode SaveResourceXml(IDeployerObjectModel objectModel, string docTypeName, string resourceName, XmlDocument resourceDocument)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;

            deployerObjectModel.DbxlServices.SaveResourceXml(docTypeName, resourceName, resourceDocument);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Loads the file and returns its root element without touching the object model.
        /// </summary>
        public XmlNode LoadXmlDocument(IDeployerObjectModel objectModel, string xmlFilePath)
        {
            XmlDocument xmlToUpload = new XmlDocument();
            xmlToUpload.Load(xmlFilePath);
            return xmlToUpload.DocumentElement;
        }

        /// <summary>
        /// Saves the single results node that xpath selects to destinationFile. allowOverwrite must
        /// read as true or false for Convert.ToBoolean, so text such as "yes" or "1" is rejected.
        /// The overwrite check runs before the XPath is evaluated, and zero or several matches
        /// throw. The returned "result" element is empty and belongs to no tree.
        /// </summary>
        public XmlNode ExportResultXml(IDeployerObjectModel objectModel, string xpath, string destinationFile, string allowOverwrite)
        {
            bool canOverwrite;
            try
            {
                canOverwrite = Convert.ToBoolean(allowOverwrite);
            }
            catch (Exception)
            {
                throw new DeployerCoreException("Invalid value for allowOverwrite parameter: " + allowOverwrite);
            }

            if (!canOverwrite && File.Exists(destinationFile))
            {
                throw new DeployerCoreException("There is already a file at {0} and allowOverwrite=false was specified.", destinationFile);
            }

            XmlNodeList outputNodes = objectModel.SelectResultNodes(xpath);

            if (outputNodes.Count == 0)
            {
                throw new DeployerCoreException("Node path not found: {0}", xpath);
            }

            if (outputNodes.Count > 1)
            {
                throw new DeployerCoreException("Ambiguous node path: {0}", xpath);
            }

            XmlDocument exportDocument = new XmlDocument();

            try
            {
                // Only an element has outer XML that parses as a document. A selected attribute or
                // text node makes LoadXml throw, and that is reported through the catch below.
                exportDocument.LoadXml(outputNodes[0].OuterXml);
                exportDocument.Save(destinationFile);
            }
            catch (Exception ex)
            {
                throw new DeployerCoreException("An error occurred exporting the file: " + ex.Message);
            }

            return exportDocument.CreateElement("result");
        }

        /// <summary>
        /// Applies the mapping pairs to every node that nodeXPath selects in the results tree,
        /// editing those nodes in place. Destination paths are evaluated relative to each node.
        /// </summary>
        public XmlNode UpdateXmlNode(IDeployerObjectModel objectModel, string nodeXPath, params string[] mappings)
        {
            foreach (XmlNode node in objectModel.SelectResultNodes(nodeXPath))
                GenerateDocument(objectModel, node, mappings);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Loads the resource content from a file before saving it under the document type.
        /// </summary>
        public XmlNode SaveResourceXml(IDeployerObjectModel objectModel, string docTypeName, string resourceName, string xmlFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFilePath);
            return SaveResourceXml(objectModel, docTypeName, resourceName, doc);
        }

        /// <summary>
        /// Saves a node from the results tree as a resource, and the XPath must select exactly one
        /// node.
        /// </summary>
        public XmlNode SaveResourceXmlFromXPath(IDeployerObjectModel objectModel, string docTypeName, string resourceName, string resourceXPath)
        {
            XmlDocument doc = new XmlDocument();
            XmlNodeList nodes = objectModel.SelectResultNodes(resourceXPath);

            if (nodes.Count != 1)
                throw new DeployerCoreException(string.Format("SaveResourceXmlFromXPath received an xpath that does not evaluate to one node: {0}.", resourceXPath));

            doc.LoadXml(nodes[0].OuterXml);

            return SaveResourceXml(objectModel, docTypeName, resourceName, doc);
        }

        /// <summary>
        /// Deletes the document type through DbxlServices and reports 0.
        /// </summary>
        public XmlNode RemoveDocumentType(IDeployerObjectModel objectModel, string docTypeName)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;
            deployerObjectModel.DbxlServices.RemoveDocumentType(docTypeName);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Writes the doc type's whole definition, template included, as a SetDocumentType
        /// request to mappingPath, the mapping form that SolutionTools and ImportDocumentType read.
        /// </summary>
        public XmlNode ExportDocumentType(IDeployerObjectModel objectModel, string docTypeName, string mappingPath)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;
            DocumentTypeInfo docType = deployerObjectModel.DbxlServices.GetDocumentType(docTypeName);

            StringWriter docTypeXml = new StringWriter();
            // The root name docType and its namespace must match the serializer and the s0 path in
            // ImportDocumentType, or reading the file back fails.
            new XmlSerializer(typeof(DocumentTypeInfo), new XmlRootAttribute("docType") { Namespace = "http://norrevik.com/webservices/" }).Serialize(docTypeXml, docType);

            XmlDocument docTypeDocument = new XmlDocument();
            docTypeDocument.LoadXml(docTypeXml.ToString());

            XmlDocument mapping = new XmlDocument();
            mapping.LoadXml("<SetDocumentType xmlns=\"http://norrevik.com/webservices/\"/>");
            // A node from another XmlDocument cannot be appended directly, so it is deep-copied
            // into the mapping document first, giving
            // `<SetDocumentType><docType>…</docType></SetDocumentType>`.
            mapping.DocumentElement.AppendChild(mapping.ImportNode(docTypeDocument.DocumentElement, true));

            // Taking the full path first means a bare file name still yields a folder name, the
            // current one. CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(mappingPath)));
            mapping.Save(mappingPath);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Creates the doc type of a mapping file again in the given domain, where "0" means no
        /// domain.
        /// </summary>
        public XmlNode ImportDocumentType(IDeployerObjectModel objectModel, string mappingPath, string domainId)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;

            XmlDocument mapping = new XmlDocument();
            mapping.Load(mappingPath);
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(mapping.NameTable);
            nsMgr.AddNamespace("s0", "http://norrevik.com/webservices/");

            DocumentTypeInfo docType;
            using (XmlReader reader = new XmlNodeReader(mapping.SelectSingleNode("/s0:SetDocumentType/s0:docType", nsMgr)))
            {
                docType = (DocumentTypeInfo)new XmlSerializer(typeof(DocumentTypeInfo), new XmlRootAttribute("docType") { Namespace = "http://norrevik.com/webservices/" }).Deserialize(reader);
            }

            // The exported ID is dropped and the domain comes from the argument: "0" becomes null,
            // "12" becomes 12, and text that is not numeric throws FormatException from int.Parse.
            docType.ID = null;
            docType.DomainId = domainId == "0" ? (int?)null : int.Parse(domainId);
            deployerObjectModel.DbxlServices.SetDocumentType(docType);

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            return resultDoc.SelectSingleNode("/DbxlResult");
        }

        /// <summary>
        /// Reads `/Directives/EditDocuments` elements, each giving docIds/docId, newValues/newValue
        /// and xpaths/xpath lists, and sends them all to DbxlServices in one call. Each returned
        /// result adds a BulkEditResult child holding its TotalChanges. The children follow the
        /// leading text 0, in the order the results come back.
        /// </summary>
        public XmlNode BulkEditDocuments(IDeployerObjectModel objectModel, string bulkDirectivesPath)
        {
            DeployerObjectModel deployerObjectModel = (DeployerObjectModel)objectModel;
            List<EditDocuments> docData = new List<EditDocuments>();
            
            XmlDocument doc = new XmlDocument();
            doc.Load(bulkDirectivesPath);

            foreach (XmlNode node in doc.SelectNodes(@"/Directives/EditDocuments"))
            {
                EditDocuments editDoc = new EditDocuments();
                List<int> docIds = new List<int>();
                List<string> newValues = new List<string>();
                List<string> xPaths = new List<string>();

                foreach(XmlNode docIdNode in node.SelectNodes("docIds/docId"))
                    docIds.Add(int.Parse(docIdNode.InnerText));

                foreach(XmlNode newValueNode in node.SelectNodes("newValues/newValue"))
                    newValues.Add(newValueNode.InnerText);

                foreach(XmlNode xpathNode in node.SelectNodes("xpaths/xpath"))
                    xPaths.Add(xpathNode.InnerText);

                editDoc.ID = "0";
                editDoc.docIds = docIds.ToArray();
                editDoc.newValues = newValues.ToArray();
                editDoc.xPaths = xPaths.ToArray();

                docData.Add(editDoc);
            }

            EditResults[] results = deployerObjectModel.DbxlServices.BulkEditDocuments(docData.ToArray());

            XmlDocument resultDoc = new XmlDocument();
            resultDoc.LoadXml(string.Format("<DbxlResult>{0}</DbxlResult>", 0));
            XmlNode dbxlResult = resultDoc.SelectSingleNode("/DbxlResult");
            XmlNode currNode;

            foreach(EditResults editResult in results)
            {
                currNode = resultDoc.CreateElement("BulkEditResult");
                currNode.InnerText = editResult.TotalChanges.ToString();
                dbxlResult.AppendChild(currNode);
            }

            return dbxlResult;
        }
        #endregion 
    }
}
