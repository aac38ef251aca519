/*
 * Rewrites deployment XML so taxonomy documents and an admin form point at a new doctype.
 * UpdateTaxonomyDocument reads doctypes from the object model context, finds the host element for
 * the document's taxonomy type and swaps it on a match. UpdateAdminCatalogForm decodes a template
 * cab from a mapping document, edits its QdConfig.xml through UpdateAdminForm in a temp folder,
 * then repacks and re-encodes it in place. Both return a TaxonomyToolsResult node.
 */
using System;
using System.IO;
using System.Xml;
using Norrevik.DocumentDeployer.Core;
using Norrevik.Util;
using InfoPathAttachment;
using CabLib;

namespace Norrevik.DocumentDeployer.MeldaRix
{
	internal class TaxonomyTools
	{
		public TaxonomyTools()
		{
		}

		/// <summary>
		/// Each call builds a new node in its own document, so callers can set its text without
		/// affecting other results.
		/// </summary>
		private static XmlNode MakeReturnNode()
		{
			XmlDocument xDoc = new XmlDocument();
			xDoc.LoadXml("<TaxonomyToolsResult/>");
			return xDoc.SelectSingleNode("/TaxonomyToolsResult");
		}

		/// <summary>
		/// Overwrites the file in place; both elements must exist under /Config/Logic.
		/// </summary>
		private void UpdateAdminForm(string qdConfigPath, string targetDoctype)
		{
			XmlDocument qdConfig = new XmlDocument();
			qdConfig.Load(qdConfigPath);

			qdConfig.SelectSingleNode("/Config/Logic/DocType").InnerText = targetDoctype;
			qdConfig.SelectSingleNode("/Config/Logic/CatalogMode").InnerText = "Catalog";

			qdConfig.Save(qdConfigPath);
		}

		public XmlNode UpdateTaxonomyDocument(IDeployerObjectModel objectModel,
			XmlDocument documentToUpdate)
		{
			// [position()=last()] picks the most recent input entry when the context holds
			// several.
			string formDocType = objectModel.XmlContext.SelectSingleNode("ImportDoctypeWithTaxonomyAndFlowOverride[position()=last()]/Input/@docType").Value;
			string overrideDocType = objectModel.XmlContext.SelectSingleNode("ImportDoctypeWithTaxonomyAndFlowOverride[position()=last()]/Input/@overrideDocType").Value;

			// Find the host doctype in the DBXL

			string taxonomyDbxlDocType=null;
			int taxonomyDbxlDocVersion=0;
			string n=null;
			// Only the doctype is read afterwards; the shared n discards the remaining outputs.
			Utilities.GetMetaDataFromDbxlPI(documentToUpdate,
				out taxonomyDbxlDocType, out taxonomyDbxlDocVersion, out n, out n, out n);
			
			XmlNode hostDoctypeNode = null;
			// Tags store the host in HostFormName, the other four types in HostDocType;
			// local-name() ignores namespaces, and any other doctype, including null, throws.
			switch (taxonomyDbxlDocType)
			{
				case "QdHierarchy":
				case "QdCategory":
				case "QdEmailFlow":
				case "QdRatings":
					hostDoctypeNode = documentToUpdate.SelectSingleNode("//*[local-name()='HostDocType']");
					break;
				case "QdTags":
					hostDoctypeNode = documentToUpdate.SelectSingleNode("//*[local-name()='HostFormName']");
					break;
				default:
					throw new DeployerCoreException
						("Error: invalid taxonomy doctype " + taxonomyDbxlDocType);
			}

			// With host "Orders" and formDocType "Invoices" the result stays "0" and the document
			// is untouched.
			XmlNode ret = MakeReturnNode();
			ret.InnerText = "0";

			if (hostDoctypeNode != null && hostDoctypeNode.InnerText==formDocType)
			{
				ret.InnerText="1";
				hostDoctypeNode.InnerText = overrideDocType;
			}
			return ret;
		}

		public XmlNode UpdateAdminCatalogForm(IDeployerObjectModel objectModel, XmlDocument mappingDocument)
		{
			string targetDocType = objectModel.XmlContext.SelectSingleNode("InstallAdminQForm[position()=last()]/Input/@targetDocType").Value;

			XmlNamespaceManager nsMan = new XmlNamespaceManager(mappingDocument.NameTable);
			nsMan.AddNamespace("s0", "http://norrevik.com/webservices/");

			XmlNode qformTemplateNode = mappingDocument.SelectSingleNode
				("/s0:SetDocumentType/s0:docType/s0:Template",nsMan);


			
			string tempCabPath=null;
			string tempQFormFolderPath=null;
			
			try
			{
				InfoPathAttachment.InfoPathAttachment attachment =
					InfoPathAttachment.InfoPathAttachment.DecodeAttachment(qformTemplateNode.InnerText);

				// GetTempFileName creates the file; the same path later receives the recompressed
				// cab.
				tempCabPath = Path.GetTempFileName();
				File.WriteAllBytes(tempCabPath, attachment.FileData);

				tempQFormFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

				Extract extract = new Extract();
				extract.ExtractFile(tempCabPath, tempQFormFolderPath); //destination folder created by lib.
				// Removing the original cab frees the path for Compress to write the new one.
				File.Delete(tempCabPath);

				UpdateAdminForm(Path.Combine(tempQFormFolderPath, "QdConfig.xml"), targetDocType);

				Compress compress = new Compress();
				compress.CompressFolder(tempQFormFolderPath, tempCabPath, string.Empty, 0);
			
				// Keeps the attachment's original file name while replacing its content.
				qformTemplateNode.InnerText = InfoPathAttachment.InfoPathAttachment.EncodeFileToBase64
					(attachment.FileName, File.ReadAllBytes(tempCabPath));
			}
			catch (Exception e)
			{
				throw new DeployerCoreException("Failed to rewrite the Admin qForm", e);
			}
			finally
			{
				// Runs on success and failure; a cleanup error replaces any exception from the try
				// block.
				try
				{
					if (!string.IsNullOrEmpty(tempQFormFolderPath) && Directory.Exists(tempQFormFolderPath))
					{
						Directory.Delete(tempQFormFolderPath, true);
					}
					if (!string.IsNullOrEmpty(tempCabPath) && File.Exists(tempCabPath))
					{
						File.Delete(tempCabPath);
					}
				}
				catch (Exception e)
				{
					throw new DeployerCoreException("failed to cleanup", e);
				}
			}
			// The mapping document was changed in place, so an empty result node is returned.
			return MakeReturnNode();
		}

	}
}
