using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System;

namespace Norrevik.Util
{
	public class Utilities
    {
        private Utilities()
        {
        }

        public static string SafeNodeValue(XmlNode node)
        {
            if (node == null || node.Value == null)
            {
                return null;
            }
            else
            {
                return node.Value;
            }
        }

		/// <summary>
		/// Returns the first processing instruction named NorrevikDBXL at document level, or null if
		/// there is none.
		/// </summary>
		public static XmlProcessingInstruction GetDbxlPIFromDocument(XmlDocument document)
        {
            //We don't use XPath to find the matching PI because they start with the
            //root node, but PI's are not children (in .Net) of the root node. XSLT does
            //use such an XPath to match PIs, however .Net does not allow it.
            foreach (XmlNode node in document.ChildNodes)
            {
                if (node is XmlProcessingInstruction && ((XmlProcessingInstruction)node).Name == "NorrevikDBXL")
                {
                    return (XmlProcessingInstruction)node;
                }
            }

			return null;
		}

        public static XmlProcessingInstruction GetInfoPathPIFromDocument(XmlDocument document)
        {
            //We don't use XPath to find the matching PI because they start with the
            //root node, but PI's are not children (in .Net) of the root node. XSLT does
            //use such an XPath to match PIs, however .Net does not allow it.
            foreach (XmlNode node in document.ChildNodes)
            {
                if (node is XmlProcessingInstruction && ((XmlProcessingInstruction)node).Name == "mso-infoPathSolution")
                {
                    return (XmlProcessingInstruction)node;
                }
            }

            return null;
        }

        public static XmlProcessingInstruction GetOrAddDbxlPIFromDocument(XmlDocument document)
        {
            XmlProcessingInstruction pi = GetDbxlPIFromDocument(document);

            if (pi == null)
            {
                pi = document.CreateProcessingInstruction("NorrevikDBXL", "docid=''");
                // Inserted before the root element, since a processing instruction placed after it
                // would not be found in the same way by other readers.
                document.InsertBefore(pi, document.DocumentElement);
            }

            return pi;
        }

        public static void GetMetaDataFromDbxlPI(XmlDocument document, out string docTypeName, out int docId,
            out string name, out string author, out string description)
        {
            XmlProcessingInstruction pi = GetDbxlPIFromDocument(document);
            // Defaults when the PI or an attribute is missing: empty strings and a docId of -1.
            docTypeName = name = author = description = "";
            docId = -1;

            if (pi == null)
            {
                return;
            }

            XmlDocument tempdoc = new XmlDocument();
            // The PI content is parsed as the attribute list of a dummy element, so it must be
            // well-formed attribute syntax or LoadXml throws. A docid that is empty or not a
            // number makes Convert.ToInt32 throw.
            tempdoc.LoadXml(string.Format("<root {0}/>", pi.Value));

            XmlNode node = tempdoc.SelectSingleNode("/root/@docid");

            if (node != null)
            {
                docId = Convert.ToInt32(node.Value);
            }

            node = tempdoc.SelectSingleNode("/root/@doctype");

            if (node != null)
            {
                docTypeName = node.Value.Trim();
            }

            node = tempdoc.SelectSingleNode("/root/@name");

            if (node != null)
            {
                name = node.Value;
            }

            node = tempdoc.SelectSingleNode("/root/@author");

            if (node != null)
            {
                author = node.Value;
            }

            node = tempdoc.SelectSingleNode("/root/@description");

            if (node != null)
            {
                description = node.Value;
            }
        }

        /// <summary>
        /// Returns the docid from the PI, or -1 when the PI is missing or its doctype differs from
        /// the requested one, compared without regard to case. If no doctype is known, it fills
        /// docTypeName from the PI or from the InfoPath href.
        /// </summary>
        public static int GetDocumentIDFromDbxlPI(XmlDocument document, ref string docTypeName)
        {
            XmlProcessingInstruction pi = GetDbxlPIFromDocument(document);
            XmlDocument tempdoc = null;
            string piDoctypeName = null;
            int docId = -1;

            if (docTypeName != null)
            {
                docTypeName = docTypeName.Trim();
            }

            if (pi != null)
            {
                tempdoc = new XmlDocument();
                tempdoc.LoadXml(string.Format("<root {0}/>", pi.Value));

                XmlNode node = tempdoc.SelectSingleNode("/root/@docid");

                if (node != null)
                {
                    docId = Convert.ToInt32(node.Value);
                }

                node = tempdoc.SelectSingleNode("/root/@doctype");

                if (node != null)
                {
                    piDoctypeName = node.Value.Trim();
                }

                //compare the docTypeName's if they are both requested, if not set the name
                //from the pi, if the pi name isn't set then try the infopath PI
                if (docTypeName == null || docTypeName.Length == 0)
                {
                    docTypeName = piDoctypeName;
                }
                else if (piDoctypeName != null && String.Compare(piDoctypeName, docTypeName, true) != 0)
                {
                    //desired doctype name doesn't match this PI, return -1 for doc id.
                    docId = -1;
                }
            }

            if (docTypeName == null || docTypeName.Trim().Length == 0)
            {
                // try the infopath PI stuff
                XmlProcessingInstruction infoPathPI = GetInfoPathPIFromDocument(document);
                if (infoPathPI != null)
                {
                    XmlDocument tDoc = new XmlDocument();
                    tDoc.LoadXml(string.Format("<root {0}/>", infoPathPI.Value));

                    XmlNode node = tDoc.SelectSingleNode("/root/@href");
                    if (node != null)
                    {
                        Uri tUri = new Uri(node.Value);
                        string doctypestr = Uri.UnescapeDataString(tUri.Segments[tUri.Segments.Length - 2]);
                        doctypestr = doctypestr.Substring(0, doctypestr.Length - 1);

                        if (doctypestr.Length > 0)
                        {
                            docTypeName = doctypestr;
                        }
                    }
                }
            }

            return docId;
        }

        public static void SetDocumentIDToDbxlPI(XmlDocument document, int docId, string docType, string name, string author, string description)
        {
            XmlProcessingInstruction pi = GetOrAddDbxlPIFromDocument(document);

            XmlDocument tempdoc = new XmlDocument();

            // Building the attributes on a temporary element lets XmlDocument escape the quotes
            // and ampersands in the values. The PI text is then that element's markup without
            // "<root " and "/>".
            tempdoc.LoadXml("<root docid='' doctype='' name='' author='' description=''/>");
            tempdoc.SelectSingleNode("/root/@docid").Value = docId.ToString();
            tempdoc.SelectSingleNode("/root/@doctype").Value = docType;
            tempdoc.SelectSingleNode("/root/@name").Value = name;
            tempdoc.SelectSingleNode("/root/@author").Value = author;
            tempdoc.SelectSingleNode("/root/@description").Value = description;

            String temp = tempdoc.InnerXml;
            if (temp.StartsWith("<root ") && temp.EndsWith("/>"))
            {
                // 6 is the length of "<root ", and 2 the length of "/>". For example, <root
                // docid="5" .../> becomes docid="5" ....
                temp = temp.Substring(6);
                temp = temp.Substring(0, temp.Length - 2);

                pi.Value = temp;
            }
			else
			{
                // Fallback for serialized output that does not have the expected shape; only the
                // docid is kept.
                pi.Value = string.Format("docid='{0}'", docId);
			}
        }

		public static string ConvertNameToValidFileUrl(string name)
		{
			name = name.Trim();

			// Remove restricted URL characters and disallowed Windows file name
			// characters first, so that the ".."s aren't made into a single dot.
			char[] invalidFileChars = Path.GetInvalidFileNameChars();
			// Splitting on the invalid characters and joining the pieces removes each one from the
			// string.
			string[] invalidChars = name.Split(invalidFileChars);
			name = string.Join("", invalidChars);

			char[] invalidUrlChars = new char[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|', '#', '\t', '{', '}', '%', '~', '&' };
			invalidChars = name.Split(invalidUrlChars);
			name = string.Join("", invalidChars);

			// At this point it's possible to have more than one period in a row,
			// or for the file name to end with a single dot, neither of which are
			// allowed in a .Net URLs.
			Regex endingDotsAllOrNothingRegex = new Regex(@"\.*$"); // this regex says "zero or more dots at the end of the line"
			// The pattern can match an empty string at the end, which leaves nothing changed, so a
			// name with no trailing dots is returned as it is. A name made only of dots becomes
			// empty.
			name = endingDotsAllOrNothingRegex.Replace(name, "");   // replace the dots with nothing

			Regex multipleDotsRegex = new Regex(@"\.\.+");        // This regex says "a dot followed by one or more dots"
			name = multipleDotsRegex.Replace(name, ".");          // replace it with a single dot

			return name;
		}
    }
}
