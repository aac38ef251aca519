/*
 * Builds, unpacks and edits InfoPath form packages (XSN cabinets) and a mapping XML file whose
 * Template element holds an encoded XSN. The public methods log the request, call a private helper
 * or the cabinet library, and return an empty MigrationMethodResult node; most of them wrap
 * failures in DeployerCoreException. AssembleSolutionInternal copies the files listed in an xsf
 * manifest into a random temp folder, rewrites template.xml through UpdateAndSaveTemplate, and
 * cabs the folder. UpdateMappingInternal embeds a built XSN into the mapping, and ExtractMapping
 * reads it back out. One compressor and one extractor are created per instance and reused by every
 * call.
 */
using System;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;
using System.Runtime;
using Norrevik.DocumentDeployer.Core;
using static Norrevik.DocumentDeployer.Core.Logging;
using System.IO;

namespace Norrevik.DocumentDeployer.InfoPathTools
{
    public class SolutionTools
    {
        /// <summary>
        /// Created once in the constructor; _compress serves CabFolder and
        /// AssembleSolutionInternal, and _extract serves ExtractCabinet and ExtractMapping.
        /// </summary>
        private CabLib.Compress _compress;
        private CabLib.Extract _extract;

        public SolutionTools()
        {
            _compress = new CabLib.Compress();
            _extract = new CabLib.Extract();
        }

        /// <summary>
        /// A new document is built on each call, so every caller gets its own root element
        /// MigrationMethodResult, with no attributes or children.
        /// </summary>
        private static XmlNode MakeReturnNode()
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml("<MigrationMethodResult/>");
            return xDoc.SelectSingleNode("/MigrationMethodResult");
        }

        /// <summary>
        /// Reads the template at templatePath and finds its mso-infoPathSolution processing
        /// instruction. It parses the instruction's attribute-style text by wrapping it in a dummy
        /// element, sets name, and adds href="manifest.xsf" when it is absent. The result is
        /// written to newPath, and the source file is left unchanged.
        /// </summary>
        private void UpdateAndSaveTemplate(string nameValue, string templatePath, string newPath)
        {
            // Update the template settings for the new name
            XmlDocument templateDoc = new XmlDocument();
            // A null resolver means no external DTDs or entities are fetched while loading;
            // PreserveWhitespace keeps the template's layout when it is saved again.
            templateDoc.XmlResolver = null;
            templateDoc.PreserveWhitespace = true;
            templateDoc.Load(templatePath);

            // If the template has no such processing instruction, templateNode is null and the
            // next line throws, which aborts the whole assembly.
            XmlNode templateNode = templateDoc.SelectSingleNode("/processing-instruction()[local-name(.) = 'mso-infoPathSolution']");
            XmlDocument templateFragment = new XmlDocument();
            templateFragment.LoadXml(string.Format("<PiNode {0}></PiNode>", templateNode.Value));
            // The instruction must already carry a name attribute; only href is created when
            // missing.
            templateFragment.SelectSingleNode("/PiNode/@name").Value = nameValue;

            XmlAttribute hrefAttribute = (XmlAttribute)templateFragment.SelectSingleNode("/PiNode/@href");
            if (hrefAttribute == null)
            {
                hrefAttribute = templateFragment.CreateAttribute("href");
                hrefAttribute.Value = "manifest.xsf";
                templateFragment.SelectSingleNode("/PiNode").Attributes.Append(hrefAttribute);
            }

            string convertedValue = templateFragment.SelectSingleNode("/").InnerXml;
            // Strips the 8-character "<PiNode " prefix and the 10-character "></PiNode>" suffix,
            // leaving only the attribute text. For example, 'name="A" href="manifest.xsf"' is 28
            // characters, gives 46 characters of wrapped XML, and 46 - 18 = 28. This only holds
            // while the element name used above stays "PiNode".
            templateNode.Value = convertedValue.Substring(8, convertedValue.Length - 18);

            templateDoc.Save(newPath);
        }

        /// <summary>
        /// The manifest is read from manifestPath and its files are copied into a temp folder.
        /// Assemblies and pdb files come from dllPath; all other files come from the manifest's own
        /// folder. The folder is then cabbed to targetXsnName. Both callers pass true for
        /// setPublishUrl.
        /// </summary>
        private void AssembleSolutionInternal(IDeployerObjectModel objectModel, string manifestPath, string dllPath, string targetXsnName, bool setPublishUrl)
        {
            string baseFolder = Path.GetDirectoryName(manifestPath);
            // The folder gets a random name, and it is created inside the try, so the finally
            // block removes it whether or not a later step fails.
            string tempFileLocation = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            try
            {
                // Set up a temp location
                Directory.CreateDirectory(tempFileLocation);

                // Load the manifest file
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.PreserveWhitespace = true;
                XmlNamespaceManager nsMgr = new XmlNamespaceManager(xDoc.NameTable);
                nsMgr.AddNamespace("xsf", "http://schemas.microsoft.com/office/infopath/2003/solutionDefinition");
                // Opening with FileShare.ReadWrite lets the manifest be read while another process
                // has it open for writing.
                using (FileStream manifestStream = File.Open(manifestPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    xDoc.Load(manifestStream);
                }

                // Update the manifest to point to the target XSN
                XmlNode xDocNode = xDoc.SelectSingleNode("xsf:xDocumentClass", nsMgr);
                string solutionName = xDocNode.SelectSingleNode("@name").Value;
                
                // publishUrl receives targetXsnName exactly as passed, which may be relative,
                // while the cabinet itself is written to the resolved full path.
                if (setPublishUrl)
                {
                    XmlAttribute publishUrl = xDocNode.Attributes["publishUrl"];
                    if (publishUrl == null)
                    {
                        publishUrl = xDoc.CreateAttribute("publishUrl");
                        xDocNode.Attributes.Append(publishUrl);
                    }

                    publishUrl.Value = targetXsnName;
                }

                // Save the manifest info
                xDoc.Save(Path.Combine(tempFileLocation, 
                                       Path.GetFileName(manifestPath)));

                // Run through files and copy to temp location
                foreach (XmlNode fileNode in xDoc.SelectNodes("/xsf:xDocumentClass/xsf:package/xsf:files/xsf:file", nsMgr))
                {
                    // The name is used as a path relative to both the source folder and the temp
                    // folder, so a listed subpath must also exist under the temp folder.
                    string fileName = fileNode.Attributes["name"].Value;

                    XmlNode fileTypeNode = fileNode.SelectSingleNode("xsf:fileProperties/xsf:property[@name='fileType']", nsMgr);
                    string fileType = string.Empty;
                    // A file with no fileType property gets an empty type and is taken from the
                    // manifest folder.
                    if (fileTypeNode != null) fileType = fileTypeNode.Attributes["value"].Value;

                    string sourceFilePath;
                    // For example, a file named Form.dll with fileType rootAssembly is read from
                    // dllPath\Form.dll, while view1.xsl with no type is read from
                    // baseFolder\view1.xsl.
                    if (fileType == "rootAssembly" || fileType == "refAssembly" || fileType == "pdb")
                    {
                        sourceFilePath = Path.Combine(dllPath, fileName);
                    }
                    else
                    {
                        sourceFilePath = Path.Combine(baseFolder, fileName);
                    }

                    objectModel.LogLine("Copying " + sourceFilePath, LoggingLevel.Detailed);

                    string targetFilePath = Path.Combine(tempFileLocation, fileName);

                    // The comparison ignores case, so Template.XML is also rewritten; the copy
                    // keeps the original casing of its name.
                    if (fileName.ToLower() == "template.xml")
                    {
                        UpdateAndSaveTemplate(solutionName, sourceFilePath, targetFilePath);
                    }
                    else
                    {
                        // Save the file as-is to the temp location
                        File.Copy(sourceFilePath, targetFilePath);
                        // Clearing attributes such as read-only on the copy keeps the recursive
                        // delete in the finally block from being refused for that file.
                        File.SetAttributes(targetFilePath, FileAttributes.Normal);
                    }
                }
                

                // Cab the folder to the target name
                FileInfo targetInfo = new FileInfo(targetXsnName);
                // FileInfo resolves a relative targetXsnName against the current directory before
                // the cabinet is written.
                _compress.CompressFolder(tempFileLocation, targetInfo.FullName, string.Empty, 0);
            }
            finally
            {
                // A cleanup failure is only logged, so it neither replaces an exception already
                // thrown nor fails a build that succeeded.
                try
                {
                    // Clean up temp directory
                    if (Directory.Exists(tempFileLocation)) Directory.Delete(tempFileLocation, true);
                }
                catch (Exception deleteEx)
                {
                    objectModel.LogLine("Warning: exception during cleanup: " + deleteEx.Message, LoggingLevel.Critical);
                }
            }
        }

        /// <summary>
        /// Replaces the text of the mapping's Template element with the encoded XSN (its file name
        /// plus bytes) and saves the mapping in place. The Template element must exist, or the
        /// assignment throws.
        /// </summary>
        private void UpdateMappingInternal(IDeployerObjectModel objectModel, string mappingPath, string xsnPath)
        {
            XmlDocument custMapDoc = new XmlDocument();
            custMapDoc.XmlResolver = null;
            custMapDoc.PreserveWhitespace = true;
            custMapDoc.Load(mappingPath);

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(custMapDoc.NameTable);
            nsMgr.AddNamespace("s0", "http://norrevik.com/webservices/");

            XmlNode templateNode = custMapDoc.SelectSingleNode("/s0:SetDocumentType/s0:docType/s0:Template", nsMgr);

            // ExtractMapping decodes this same text back into FileName and FileData.
            templateNode.InnerText = InfoPathAttachment.InfoPathAttachment.EncodeFileToBase64(
                Path.GetFileName(xsnPath), File.ReadAllBytes(xsnPath));

            custMapDoc.Save(mappingPath);
        }

        /// <summary>
        /// Any failure is rethrown as DeployerCoreException with the folder and target in the
        /// message and the original as inner exception.
        /// </summary>
        public XmlNode CabFolder(IDeployerObjectModel objectModel, string folderPath, string targetCabinetPath)
        {
            try
            {
                objectModel.LogLine(string.Format("Cabbing '{0}' to '{1}'", folderPath, targetCabinetPath), LoggingLevel.Verbose);
                FileInfo targetInfo = new FileInfo(targetCabinetPath);
                _compress.CompressFolder(folderPath, targetInfo.FullName, string.Empty, 0);
            }
            catch (Exception e)
            {
                throw new DeployerCoreException("Error cabbing folder '{0}' to '{1}'", e, folderPath, targetCabinetPath);
            }

            return MakeReturnNode();
        }

        /// <summary>
        /// The cabinet's contents are written into targetfolderPath; failures are wrapped the same
        /// way as in CabFolder.
        /// </summary>
        public XmlNode ExtractCabinet(IDeployerObjectModel objectModel, string cabinetPath, string targetfolderPath)
        {
            try
            {
                objectModel.LogLine(string.Format("Uncabbing '{0}' into '{1}'", cabinetPath, targetfolderPath), LoggingLevel.Verbose);
                _extract.ExtractFile(cabinetPath, targetfolderPath);
            }
            catch (Exception e)
            {
                throw new DeployerCoreException("Error uncabbing folder '{0}' into '{1}'", e, cabinetPath, targetfolderPath);
            }

            return MakeReturnNode();
        }

        /// <summary>
        /// The manifest inside the built XSN always gets its publishUrl set to targetXsnName.
        /// </summary>
        public XmlNode AssembleSolution(IDeployerObjectModel objectModel, string manifestPath, string dllPath, string targetXsnName)
        {
            try
            {
                objectModel.LogLine(string.Format("Assembling solution from '{0}' to '{1}'", manifestPath, targetXsnName), LoggingLevel.Verbose);
                AssembleSolutionInternal(objectModel, manifestPath, dllPath, targetXsnName, true);
            }
            catch (Exception e)
            {
                throw new DeployerCoreException("Error assembling solution", e);
            }

            return MakeReturnNode();
        }

        public XmlNode UpdateMapping(IDeployerObjectModel objectModel, string mappingPath, string xsnPath)
        {
            try
            {
                objectModel.LogLine(string.Format("Updating mapping at '{0}' with '{1}'", mappingPath, xsnPath), LoggingLevel.Verbose);
                UpdateMappingInternal(objectModel, mappingPath, xsnPath);
            }
            catch (Exception e)
            {
                throw new DeployerCoreException("Error updating mapping", e);
            }

            return MakeReturnNode();
        }

        /// <summary>
        /// Builds the XSN at a temporary path, embeds it into the mapping at mappingPath, and then
        /// deletes the temporary XSN. The mapping file is the only lasting output.
        /// </summary>
        public XmlNode UpdateMapping(IDeployerObjectModel objectModel, string manifestPath, string dllPath, string xsnName, string mappingPath)
        {
            // The empty start value lets the finally block tell whether a path was ever computed.
            string targetXsnLocation = string.Empty;

            try
            {
                objectModel.LogLine(string.Format("Assembling solution from '{0}' to '{1}'", manifestPath, mappingPath), LoggingLevel.Verbose);
                // Assemble the XSN
                targetXsnLocation = Path.Combine(
                    Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), 
                    xsnName + "_" + DateTime.Today.ToString("yyyyMMdd") + ".xsn");
                // The publishUrl stored inside this XSN is the temporary path, because that is the
                // target passed here.
                AssembleSolutionInternal(objectModel, manifestPath, dllPath, targetXsnLocation, true);
                objectModel.LogLine("Assembled xsn to " + targetXsnLocation, LoggingLevel.Detailed);

                // Update the custom mapping
                UpdateMappingInternal(objectModel, mappingPath, targetXsnLocation);
            }
            catch (Exception e)
            {
                throw new DeployerCoreException("Error assembling solution", e);
            }
            finally
            {
                // Remove the created XSN
                if (targetXsnLocation.Length > 0 && File.Exists(targetXsnLocation))
                {
                    try
                    {
                        File.Delete(targetXsnLocation);
                    }
                    catch (Exception deleteEx)
                    {
                        objectModel.LogLine("Warning: exception during cleanup: " + deleteEx.Message, LoggingLevel.Critical);
                    }
                } 
            }

            return MakeReturnNode();
        }

        /// <summary>
        /// Empties the Template element and rewrites the mapping with tab indentation. Whitespace
        /// is not preserved on load, so the file's layout is regenerated rather than kept.
        /// Exceptions from this method are not wrapped in DeployerCoreException.
        /// </summary>
        public XmlNode RemoveMapping(IDeployerObjectModel objectModel, string mappingPath)
        {
            XmlDocument retMapDoc = new XmlDocument();
            retMapDoc.XmlResolver = null;
            retMapDoc.Load(mappingPath);

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(retMapDoc.NameTable);
            nsMgr.AddNamespace("s0", "http://norrevik.com/webservices/");

            XmlNode templateNode = retMapDoc.SelectSingleNode("/s0:SetDocumentType/s0:docType/s0:Template", nsMgr);
            templateNode.InnerText = string.Empty;

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";

            using (XmlWriter xWriter = XmlWriter.Create(mappingPath, settings))
            {
                retMapDoc.Save(xWriter);
            }

            return MakeReturnNode();
        }

        /// <summary>
        /// Reads the encoded XSN from the mapping and writes it to one of three forms of target. A
        /// path ending in .xsn receives the raw bytes. A path named manifest.xsf has the cabinet
        /// unpacked into its folder. An existing directory receives the file under its stored name.
        /// Exceptions here are not wrapped.
        /// </summary>
        public XmlNode ExtractMapping(IDeployerObjectModel objectModel, string mappingPath, string targetPath)
        {
            XmlDocument custMapDoc = new XmlDocument();
            custMapDoc.XmlResolver = null;
            custMapDoc.PreserveWhitespace = true;
            custMapDoc.Load(mappingPath);

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(custMapDoc.NameTable);
            nsMgr.AddNamespace("s0", "http://norrevik.com/webservices/");

            XmlNode templateNode = custMapDoc.SelectSingleNode("/s0:SetDocumentType/s0:docType/s0:Template", nsMgr);

            // An empty Template, as left by RemoveMapping, only logs a warning and writes nothing.
            if (templateNode.InnerText.Length == 0)
            {
                objectModel.LogLine("Warning: no XSN found", LoggingLevel.Critical);
                return MakeReturnNode();
            }

            InfoPathAttachment.InfoPathAttachment xsn = 
                InfoPathAttachment.InfoPathAttachment.DecodeAttachment(templateNode.InnerText);

            // If the target specified is an .XSN file, then write out the full contents
            if (Path.GetExtension(targetPath).Equals(".xsn", StringComparison.CurrentCultureIgnoreCase))
            {
                File.WriteAllBytes(targetPath, xsn.FileData);
            }
            else if (Path.GetFileName(targetPath).Equals("manifest.xsf", StringComparison.CurrentCultureIgnoreCase))
            {
                // Put together the cabinet file on disk
                string cabinetPath = Path.GetTempFileName();

                try
                {
                    string targetFolder = Path.GetDirectoryName(targetPath);
                    File.WriteAllBytes(cabinetPath, xsn.FileData);
                    // Extraction goes to the folder of targetPath, so the package's files land
                    // next to the named manifest.xsf.
                    _extract.ExtractFile(cabinetPath, targetFolder);
                }
                finally
                {
                    // Remove the cabinet again
                    try
                    {
                        if (File.Exists(cabinetPath)) File.Delete(cabinetPath);
                    }
                    catch (Exception deleteEx)
                    {
                        objectModel.LogLine("Warning: exception during cleanup: " + deleteEx.Message, LoggingLevel.Critical);
                    }
                }
            }
            else
            {
                // A target that is neither an .xsn path, a manifest.xsf path nor an existing
                // directory is logged and skipped without throwing.
                if (!Directory.Exists(targetPath))
                {
                    objectModel.LogLine("Waring: target path does not exist", LoggingLevel.Critical);
                    return MakeReturnNode();
                }

                File.WriteAllBytes(Path.Combine(targetPath, xsn.FileName), xsn.FileData);
            }

            return MakeReturnNode();
        }
    }
}
