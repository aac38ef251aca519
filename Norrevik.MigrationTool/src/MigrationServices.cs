using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Norrevik.DocumentDeployer.Core;
using Norrevik.Util;
using static Norrevik.DocumentDeployer.Core.Logging;

namespace Norrevik.MigrationTool
{
    /// <summary>
    /// The migration steps of the Migration Tool's scenarios that no other plug-in method does.
    /// Each public method takes the object model first and returns an XmlNode.
    /// </summary>
    public class MigrationServices
    {
        /// <summary>
        /// Downloads the document and returns its root element as transformed by the XSL file.
        /// </summary>
        public XmlNode TransformDocument(IDeployerObjectModel objectModel, string documentId, string transformFilePath)
        {
            string name;
            string author;
            string description;

            objectModel.LogLine(string.Format("Transforming document {0} with {1}...", documentId, transformFilePath), LoggingLevel.Normal);
            XmlDocument document = objectModel.GetDocument(int.Parse(documentId), out name, out author, out description);

            XslCompiledTransform transform = new XslCompiledTransform();
            XmlDocument transformed = new XmlDocument();
            try
            {
                transform.Load(transformFilePath);
                using (XmlWriter writer = transformed.CreateNavigator().AppendChild())
                {
                    transform.Transform(document, writer);
                }
            }
            catch (Exception ex)
            {
                throw new DeployerCoreException("Failed to transform document {0} with {1}.", ex, documentId, transformFilePath);
            }

            return transformed.DocumentElement;
        }

        /// <summary>
        /// Lists the subfolders of a folder as Rows/row with Name and Path; a missing folder has none.
        /// </summary>
        public XmlNode ListFolders(IDeployerObjectModel objectModel, string folderPath)
        {
            XmlDocument rows = new XmlDocument();
            rows.LoadXml("<Rows/>");

            if (Directory.Exists(folderPath))
            {
                foreach (string folder in Directory.GetDirectories(folderPath))
                {
                    XmlElement row = AddRow(rows);
                    AddValue(row, "Name", Path.GetFileName(folder));
                    AddValue(row, "Path", folder);
                }
            }

            return rows.DocumentElement;
        }

        /// <summary>
        /// Lists the documents (*.xml) of a folder as Rows/row with Path and the DocType, Name,
        /// Author and Description of their processing instruction; a missing folder has none.
        /// </summary>
        public XmlNode ListDocuments(IDeployerObjectModel objectModel, string folderPath)
        {
            XmlDocument rows = new XmlDocument();
            rows.LoadXml("<Rows/>");

            if (Directory.Exists(folderPath))
            {
                foreach (string file in Directory.GetFiles(folderPath, "*.xml"))
                {
                    XmlDocument document = new XmlDocument();
                    document.Load(file);

                    string docType;
                    int docId;
                    string name;
                    string author;
                    string description;
                    Utilities.GetMetaDataFromDbxlPI(document, out docType, out docId, out name, out author, out description);

                    XmlElement row = AddRow(rows);
                    AddValue(row, "Path", file);
                    AddValue(row, "DocType", docType);
                    AddValue(row, "Name", name);
                    AddValue(row, "Author", author);
                    AddValue(row, "Description", description);
                }
            }

            return rows.DocumentElement;
        }

        private static XmlElement AddRow(XmlDocument rows)
        {
            return (XmlElement)rows.DocumentElement.AppendChild(rows.CreateElement("row"));
        }

        private static void AddValue(XmlElement row, string name, string value)
        {
            row.AppendChild(row.OwnerDocument.CreateElement(name)).InnerText = value;
        }
    }
}
