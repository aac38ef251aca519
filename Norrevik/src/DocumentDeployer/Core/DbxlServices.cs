/*
 * Wraps the DBXL web services (document, database enumeration, resource, admin and AdUserInfo
 * proxies) behind internal methods that the deployer calls with plain arguments. Each proxy is
 * created on first use. Its URL is the resolved DBXLUrl variable plus a fixed .asmx path, and its
 * timeout comes from a per-service variable. Most operations hand a delegate to
 * InvokeWebServiceMethod, which re-applies that URL and timeout, runs the delegate, retries it
 * once after an unauthorized WebException is handled, and wraps WebException and SoapException in
 * DeployerCoreException. Inside the delegates, ThrowIfStatusError turns an unsuccessful StatusInfo
 * into the same exception type. GetListItems and GetDocument send raw HTTP requests with their own
 * single retry, and every path shares the credentials cached by GetCredentials.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Services.Protocols;
using System.Net;
using System.Xml;

using InfoPathAttachment;
using System.IO;

using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl1;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl2;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl3;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl4;
using Norrevik.DocumentDeployer.Core.Norrevik.Dbxl5;
using MeldaRix;
using System.Net.NetworkInformation;
using System.Xml.Xsl;
using System.Reflection;
using Norrevik.DocumentDeployer.Core.Properties;
using CabLib;
using System.Windows.Forms;

namespace Norrevik.DocumentDeployer.Core
{
    /// <summary>
    /// Holds one lazily built proxy per service plus the credential cache, so everything obtained
    /// through one instance shares the same base URL and the same login.
    /// </summary>
    public class DbxlServices
    {
        /// <summary>
        /// User-Agent header value sent on the hand-built SOAP requests in CallWebMethod and on the
        /// file downloads in GetFileStream.
        /// </summary>
        const string c_webServiceClientString = "Mozilla/4.0 (compatible; MSIE 6.0; MS Web Services Client Protocol 2.0.50727.3053)";

        /// <summary>
        /// Source of every configurable value read here: the base URL, the timeouts, and the
        /// Username and Password used for credentials.
        /// </summary>
        VariableResolver _variableResolver;

        /// <summary>
        /// The five proxy fields stay null until their property getters create them, and they are
        /// never reset afterwards.
        /// </summary>
        DbxlDocumentService _documentService;
        DatabaseEnumerationService _databaseEnumerationService;
        DbxlResource _dbxlResource;
        AdminService _adminService;
        AdUserInfo _adUserInfo;
        /// <summary>
        /// Set by the first successful GetCredentials call and reused by all later retries on every
        /// service.
        /// </summary>
        ICredentials _credentials;

        /// <summary>
        /// Cache behind BaseDbxlUrl; while the resolver returns null, each access asks the resolver
        /// again.
        /// </summary>
        string m_baseDbxlUrl = null;
        /// <summary>
        /// The value must resolve to a string, or the cast throws. Each service URL is this base
        /// with a fixed path appended, so a base ending in "/" produces a double slash.
        /// </summary>
        string BaseDbxlUrl
        {
            get 
            {
                if (m_baseDbxlUrl == null)
                    m_baseDbxlUrl = (string)_variableResolver.ResolveVariable("DBXLUrl");

                return m_baseDbxlUrl;
            }
        }

        /// <summary>
        /// Selects which .asmx path and which timeout variable SetWebServiceUrl applies to a proxy.
        /// </summary>
        enum WebServiceType { Document, EnumerateDB, Resource, Admin, AdUser };

        /// <summary>
        /// Runs once when a proxy is created and again at the start of every InvokeWebServiceMethod
        /// call, so changes to the resolver's variables take effect on the next call.
        /// </summary>
        private void SetWebServiceUrl(SoapHttpClientProtocol webService, WebServiceType type)
        {
            switch (type)
            {
                case WebServiceType.Document:
                    webService.Url = BaseDbxlUrl + "/DbxlDocumentService.asmx";
                    // The timeout variable must hold an integer string, counted in milliseconds as
                    // SoapHttpClientProtocol.Timeout is. A missing variable makes int.Parse throw
                    // ArgumentNullException, and a non-numeric one makes it throw FormatException;
                    // neither exception is wrapped here.
                    webService.Timeout = int.Parse((string)_variableResolver.ResolveVariable("DocServiceTimeout"));
                    break;
                case WebServiceType.EnumerateDB:
                    webService.Url = BaseDbxlUrl + "/DatabaseEnumerationService.asmx";
                    webService.Timeout = int.Parse((string)_variableResolver.ResolveVariable("EnumDBTimeout"));
                    break;
                case WebServiceType.Resource:
                    webService.Url = BaseDbxlUrl + "/DBXLResource.asmx";
                    webService.Timeout = int.Parse((string)_variableResolver.ResolveVariable("ResourceTimeout"));
                    break;
                case WebServiceType.Admin:
                    webService.Url = BaseDbxlUrl + "/DbxlAdmin.asmx";
                    webService.Timeout = int.Parse((string)_variableResolver.ResolveVariable("AdminTimeout"));
                    break;
                case WebServiceType.AdUser:
                    webService.Url = BaseDbxlUrl + "/ADUserInfo.asmx";
                    webService.Timeout = int.Parse((string)_variableResolver.ResolveVariable("DocServiceTimeout"));
                    break;
                default:
                    // The enum has five values and each one has a case above, so this branch only
                    // runs for a value cast from an out-of-range integer.
                    throw new DeployerCoreException("Internal error has occurred.");
            }
        }

        /// <summary>
        /// Of the five factories, only this one assigns a ConnectionGroupName; the other proxies
        /// use the default connection group.
        /// </summary>
        DbxlDocumentService CreateDbxlDocumentService()
        {
            DbxlDocumentService documentService = new DbxlDocumentService();

            try
            {
                // set the web service's url
                SetWebServiceUrl(documentService, WebServiceType.Document);

                // create a new connection group so this connection will
                // remain distinct from those we create for other services
                //
                // this is because TrueLync APM's identity management gets
                // confused when a single connection is reused for different
                // endpoints
                documentService.ConnectionGroupName = Guid.NewGuid().ToString();
                // Starts with the process's Windows identity; InvokeWebServiceMethod relies on
                // AuthenticationTools to supply other credentials after a 401.
                documentService.Credentials = CredentialCache.DefaultCredentials;
            }
            catch (UriFormatException uriException)
            {
                // Turns a UriFormatException raised while the URL is being applied into the
                // deployer's exception type; any other exception passes through unchanged.
                throw new DeployerCoreException("Invalid Url constructing a DbxlDocumentService instance.", uriException);
            }

            return documentService;
        }

        /// <summary>
        /// Follows the same pattern as CreateDbxlDocumentService: sets the URL and timeout, then
        /// the default credentials.
        /// </summary>
        AdUserInfo CreateAdUserInfoService()
        {
            AdUserInfo adUserInfo = new AdUserInfo();

            try
            {
                // set the web service's url
                SetWebServiceUrl(adUserInfo, WebServiceType.AdUser);

                adUserInfo.Credentials = CredentialCache.DefaultCredentials;
            }
            catch (UriFormatException uriException)
            {
                throw new DeployerCoreException("Invalid Url constructing a DbxlDocumentService instance.", uriException);
            }

            return adUserInfo;
        }

        DbxlResource CreateDbxlResourceService()
        {
            DbxlResource dbxlResource = new DbxlResource();

            try
            {
                // set the web service's url
                SetWebServiceUrl(dbxlResource, WebServiceType.Resource);

                dbxlResource.Credentials = CredentialCache.DefaultCredentials;
            }
            catch (UriFormatException uriException)
            {
                throw new DeployerCoreException("Invalid Url constructing a DbxlDocumentService instance.", uriException);
            }

            return dbxlResource;
        }

        AdminService CreateAdminService()
        {
            AdminService adminService = new AdminService();

            try
            {
                // set the web service's url
                SetWebServiceUrl(adminService, WebServiceType.Admin);

                adminService.Credentials = CredentialCache.DefaultCredentials;
            }
            catch (UriFormatException uriException)
            {
                throw new DeployerCoreException("Invalid Url constructing a DbxlDocumentService instance.", uriException);
            }

            return adminService;
        }

        DatabaseEnumerationService CreateDatabaseEnumerationService()
        {
            DatabaseEnumerationService enumerationService = new DatabaseEnumerationService();

            try
            {
                // set the web service's url
                SetWebServiceUrl(enumerationService, WebServiceType.EnumerateDB);

                enumerationService.Credentials = CredentialCache.DefaultCredentials;
            }
            catch (UriFormatException uriException)
            {
                throw new DeployerCoreException("Invalid Url constructing a DbxlDocumentService instance.", uriException);
            }

            return enumerationService;
        }

        /// <summary>
        /// Lazy getter. If two threads both see null, both build a proxy, but CompareExchange
        /// stores only the first, and both threads return the stored one. The losing proxy is
        /// simply discarded.
        /// </summary>
        DbxlDocumentService DocumentService
        {
            get
            {
                if (_documentService == null)
                    System.Threading.Interlocked.CompareExchange(ref _documentService, CreateDbxlDocumentService(), null);

                return _documentService;
            }
        }

        AdUserInfo AdService
        {
            get
            {
                if (_adUserInfo == null)
                    System.Threading.Interlocked.CompareExchange(ref _adUserInfo, CreateAdUserInfoService(), null);

                return _adUserInfo;
            }
        }

        DbxlResource ResourceService
        {
            get
            {
                if (_dbxlResource == null)
                    System.Threading.Interlocked.CompareExchange(ref _dbxlResource, CreateDbxlResourceService(), null);

                return _dbxlResource;
            }
        }

        AdminService AdminService
        {
            get
            {
                if (_adminService == null)
                    System.Threading.Interlocked.CompareExchange(ref _adminService, CreateAdminService(), null);

                return _adminService;
            }
        }

        DatabaseEnumerationService DatabaseEnumerationService
        {
            get
            {
                if (_databaseEnumerationService == null)
                    System.Threading.Interlocked.CompareExchange(ref _databaseEnumerationService, CreateDatabaseEnumerationService(), null);

                return _databaseEnumerationService;
            }
        }

        /// <summary>
        /// Only stores the resolver; no variable is read and no proxy is built until a member first
        /// needs it.
        /// </summary>
        internal DbxlServices(VariableResolver variableResolver)
        {
            _variableResolver = variableResolver;
        }

        /// <summary>
        /// Builds a minimal definition around a template. Every collection is an empty array and
        /// every string is empty, so the type is sent with no namespaces, indexes, node maps,
        /// permissions or properties, and with access checks and history off.
        /// </summary>
        static DocumentTypeInfo GetDoctypeForTemplate(string docTypeName, byte[] template)
        {
            DocumentTypeInfo docType = new DocumentTypeInfo();
            docType.Name = docTypeName;
            docType.CheckAccessPermissions = false;
            docType.Template = template;
            docType.Namespaces = new NamespaceInfo[0];
            docType.HistoryFlg = false;
            docType.Indexes = new DocumentIndexInfo[0];
            docType.Nodes = new NodeMapInfo[0];
            docType.Permissions = new DocumentTypePermissionInfo[0];
            docType.PI = string.Empty;
            docType.Properties = new DocumentTypePropertyInfo[0];
            docType.RefIdFormat = string.Empty;
            docType.RefIdXpath = string.Empty;

            return docType;
        }

        /// <summary>
        /// Overload for the admin proxy's StatusInfo; the resource and document proxies each define
        /// their own StatusInfo type, and the two overloads below handle those. On failure, errors
        /// with codes 5 and 7 are listed as "5 : text\r\n7 : text\r\n".
        /// </summary>
        static void ThrowIfStatusError(Norrevik.Dbxl4.StatusInfo statusInfo, string exceptionString)
        {
            if (!statusInfo.Success)
            {
                // concatenate the various errors into a concise exception message
                StringBuilder errors = new StringBuilder();
                foreach (Norrevik.Dbxl4.ErrorInfo error in statusInfo.Errors)
                    errors.AppendFormat("{0} : {1}\r\n", error.Code, error.Description);

                // The caller's message becomes the outer exception and the error list becomes the
                // inner one, so both reach the log or user.
                throw new DeployerCoreException(exceptionString, new DeployerCoreException(errors.ToString()));
            }
        }

        /// <summary>
        /// Used by the resource calls.
        /// </summary>
        static void ThrowIfStatusError(Norrevik.Dbxl3.StatusInfo statusInfo, string exceptionString)
        {
            if (!statusInfo.Success)
            {
                // concatenate the various errors into a concise exception message
                StringBuilder errors = new StringBuilder();
                foreach (Norrevik.Dbxl3.ErrorInfo error in statusInfo.Errors)
                    errors.AppendFormat("{0} : {1}\r\n", error.Code, error.Description);

                throw new DeployerCoreException(exceptionString, new DeployerCoreException(errors.ToString()));
            }
        }

        /// <summary>
        /// Used by the document service calls.
        /// </summary>
        static void ThrowIfStatusError(Norrevik.Dbxl2.StatusInfo statusInfo, string exceptionString)
        {
            if (!statusInfo.Success)
            {
                // concatenate the various errors into a concise exception message
                StringBuilder errors = new StringBuilder();
                foreach (Norrevik.Dbxl2.ErrorInfo error in statusInfo.Errors)
                    errors.AppendFormat("{0} : {1}\r\n", error.Code, error.Description);

                throw new DeployerCoreException(exceptionString, new DeployerCoreException(errors.ToString()));
            }
        }

        #region Credentials Prompt & Handling

        /// <summary>
        /// Builds credentials once and then returns the cached set. The url and authenticationType
        /// arguments matter only on the first call, because a CredentialCache answers only for the
        /// URI prefix and scheme it was filled with.
        /// </summary>
        internal ICredentials GetCredentials(Uri url, string authenticationType)
        {
            if (_credentials == null)
            {
                NetworkCredential credential;

                // Non-empty Username and Password variables skip the interactive prompt, so
                // unattended builds never show a dialog.
                string username = (string)_variableResolver.ResolveVariable("Username");
                string password = (string)_variableResolver.ResolveVariable("Password");

                // if we have credentials in the build file, use those
                if (!string.IsNullOrEmpty(username))
                    credential = CredentialsPrompt.GetCredentials(username, password);
                else
                {
                    // Pre-fills the dialog with the last login saved in user settings.
                    CredentialsPrompt prompt = new CredentialsPrompt(true, Settings.Default.CredentialsLogin);

                    // Persists whatever login the prompt reports, so the next run offers it as the
                    // default.
                    prompt.UpdateLogin += delegate(string newLogin)
                    {
                        Settings.Default.CredentialsLogin = newLogin;
                        Settings.Default.Save();
                    };

                    // otherwise, prompt the user
                    if (prompt.ShowDialog() == DialogResult.OK)
                        credential = prompt.GetCredentials();
                    else
                        throw new DeployerCoreException("Credentials were needed but the user cancelled the credentials prompt.");
                }

                // Example: a 401 on the document service with scheme "Negotiate" stores the
                // credential under that URL and "Negotiate" only.
                CredentialCache credentialCache = new CredentialCache();

                credentialCache.Add(url, authenticationType, credential);

                _credentials = credentialCache;
            }

            return _credentials;
        }

        /// <summary>
        /// Lets one wrapper run calls of any shape: each caller boxes its result into object and
        /// casts it back, and void operations return null.
        /// </summary>
        delegate object InvokeMethodDelegate();

        // it's somewhat a shame that we couldn't return a StatusInfo for all of these
        // but as we are still using the generated proxy, our only way to identify
        // soap faults and unauthorized exceptions is by their thrown exceptions
        object InvokeWebServiceMethod(
            /* this */ SoapHttpClientProtocol soapProtocol,
            WebServiceType webServiceType,
            string errorMessage,
            InvokeMethodDelegate invocationDelegate)
        {
            // ensure that we are pointing at the correct url
            SetWebServiceUrl(soapProtocol, webServiceType);

            // Exceptions other than WebException and SoapException, including the
            // DeployerCoreException from ThrowIfStatusError inside the delegate, leave this method
            // unwrapped.
            try
            {
                // invoke the appropriate method and return the status
                return invocationDelegate();
            }
            catch (WebException wex)
            {
                // AuthenticationTools receives the proxy and GetCredentials as a callback. When it
                // reports the failure handled, the delegate runs exactly once more, and any
                // exception from that second attempt propagates as thrown rather than wrapped.
                if (AuthenticationTools.HandleUnauthorizedException(wex, soapProtocol, GetCredentials))
                    return invocationDelegate();
                else
                    throw new DeployerCoreException(errorMessage, wex);
            }
            catch (SoapException sex)
            {
                // A SOAP fault is never retried, because only a WebException can reach the
                // credential handling above.
                throw new DeployerCoreException(errorMessage, sex);
            }
        }

        #endregion

        #region DbxlDocumentService Calls

        /// <summary>
        /// Fetches the stored template and returns the template.xml held inside it as a loaded
        /// document.
        /// </summary>
        internal XmlDocument GetTemplateFromDocumentType(string docTypeName)
        {
            return (XmlDocument)InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to get template from document type.",
                delegate
                {
                    DocumentTypeInfo docTypeInfo;
                    // An unsuccessful status stops the method here, before the template bytes are
                    // touched.
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.GetDocumentType(docTypeName, out docTypeInfo);

                    ThrowIfStatusError(statusInfo, "Failed to get template from document type.");

                    InfoPathAttachment.InfoPathAttachment attachment;
                    // The stored template bytes are an InfoPath attachment; they are re-encoded to
                    // base64 because DecodeAttachment takes a string, and its FileData holds the
                    // cabinet.
                    attachment = InfoPathAttachment.InfoPathAttachment.DecodeAttachment(Convert.ToBase64String(docTypeInfo.Template));

                    // Uses a fresh random directory, so concurrent calls cannot overwrite each
                    // other's extracted files.
                    string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(temp);
                    string cabFile = Path.Combine(temp, Path.GetRandomFileName() + ".cab");

                    try
                    {
                        File.WriteAllBytes(cabFile, attachment.FileData);

                        Extract extractor = new Extract();
                        // Unpacks every file in the cabinet into the same temporary directory that
                        // holds the .cab file.
                        extractor.ExtractFile(cabFile, temp);

                        XmlDocument templateDoc = new XmlDocument();
                        // If the cabinet has no template.xml, Load throws FileNotFoundException,
                        // which passes out of InvokeWebServiceMethod unwrapped.
                        templateDoc.Load(Path.Combine(temp, "template.xml"));

                        return templateDoc;
                    }
                    finally
                    {
                        // Runs on success and on failure. The template is already parsed into
                        // memory, so deleting the directory does not affect the returned document.
                        Directory.Delete(temp, true);
                    }
                });
        }

        /// <summary>
        /// Returns the new document's id as Key and the XML the service sends back as Value.
        /// </summary>
        internal KeyValuePair<int, string> AddDocument(string docTypeName, string xml, string name, string author, string description)
        {
            return (KeyValuePair<int, string>)InvokeWebServiceMethod(
                    DocumentService,
                    WebServiceType.Document,
                    "Failed to submit the document.",
                    delegate
                    {
                        // add document operation
                        string xmlResult;
                        int docId;
                        Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.SubmitDocument(
                            docTypeName, xml, name, author, description,
                            out docId, out xmlResult);

                        ThrowIfStatusError(statusInfo, "Failed to submit the document.");

                        return new KeyValuePair<int, string>(docId, xmlResult);
                    });
        }

        /// <summary>
        /// Same result pair as AddDocument; the key and clientDateTime strings are passed to
        /// SubmitDocumentWithKey unchanged.
        /// </summary>
        internal KeyValuePair<int, string> AddDocumentWithKey(
            string xml, string documentType, string key, string clientDateTime,
            string name, string author, string description)
        {
            return (KeyValuePair<int, string>)InvokeWebServiceMethod(
                    DocumentService,
                    WebServiceType.Document,
                    "Failed to submit the document.",
                    delegate
                    {
                        // add document with key operation
                        int docId;
                        string resultXml;

                        Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.SubmitDocumentWithKey(
                            xml, documentType, key, clientDateTime, name, author, description,
                            out docId, out resultXml);

                        ThrowIfStatusError(statusInfo, "Failed to submit the document.");

                        return new KeyValuePair<int, string>(docId, resultXml);
                    });
        }

        /// <summary>
        /// Each of the three column and criteria arguments is a semicolon-separated list. The
        /// method returns the XmlNode produced by GetColumnsForRows without checking any status.
        /// </summary>
        internal XmlNode EnumerateDocumentIds(
            string databaseName,
            string tableName,
            string returnColumns,
            string filterColumns,
            string filterCriteria)
        {
            return (XmlNode)InvokeWebServiceMethod(
                DatabaseEnumerationService,
                WebServiceType.EnumerateDB,
                "Failed to enumerate documents.",
                delegate
                {
                    // For example, "Id;Name" becomes ["Id", "Name"], while an empty string becomes
                    // a one-element array holding "". A null argument throws
                    // NullReferenceException, which passes out unwrapped.
                    string[] returnColumnsArray = returnColumns.Split(';');
                    string[] filterColumnsArray = filterColumns.Split(';');
                    string[] filterCriteriaArray = filterCriteria.Split(';');

                    return DatabaseEnumerationService.GetColumnsForRows(
                        databaseName, tableName,
                        returnColumnsArray, filterColumnsArray, filterCriteriaArray);
                });
        }

        /// <summary>
        /// Goes through the AdUserInfo proxy and returns its domain array as received.
        /// </summary>
        internal DomainInfo[] EnumerateDomains()
        {
            return (DomainInfo[])InvokeWebServiceMethod(
                AdService,
                WebServiceType.AdUser,
                "Failed to enumerate user's domains.",
                delegate
                {
                    return AdService.GetMyDomains();
                });
        }

        /// <summary>
        /// Returns the document type summaries filed under the given domain group.
        /// </summary>
        internal DocumentTypeSummaryInfo[] EnumerateDomainDocTypes(string domainId)
        {
            return (DocumentTypeSummaryInfo[])InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to enumerate document types for domain.",
                delegate
                {
                    DocumentTypeSummaryInfo[] info;
                    DocumentService.GetDocumentTypeSummariesByGroup(domainId, out info);
                    return info;
                });
        }

        /// <summary>
        /// Calls GetListItems as a raw SOAP POST to the document service URL, then reshapes the
        /// response with an XSLT file.
        /// </summary>
        internal XmlNode GetListItems(
            string listName,
            string viewName,
            XmlNode query,
            XmlNode viewFields,
            string rowLimit,
            XmlNode queryOptions
            )
        {
            // assemble the dictionary of our web service parameters
            Dictionary<string, object> paramDictionary = new Dictionary<string, object>();
            // listName, viewName and rowLimit are always sent, and a null value goes out as an
            // empty element through GetParamValue.
            paramDictionary.Add("listName", listName);
            paramDictionary.Add("viewName", viewName);
            // A null XmlNode argument is left out of the dictionary, so no element for it appears
            // in the request body.
            if (query != null)
                paramDictionary.Add("query", query);

            if (viewFields != null)
                paramDictionary.Add("viewFields", viewFields);

            paramDictionary.Add("rowLimit", rowLimit);

            if (queryOptions != null)
                paramDictionary.Add("queryOptions", queryOptions);

            try
            {
                // call the web method, catching any 401 errors
                XmlDocument doc = CallWebMethodCatch401("GetListItems", DocumentService.Url, paramDictionary);

                // do translation
                StringWriter sw = new StringWriter();
                // The stylesheet is loaded and compiled again on every call.
                XslCompiledTransform xslt = new XslCompiledTransform();
                Assembly asmbly = Assembly.GetExecutingAssembly();
                // The path is resolved from the executing assembly's folder, so the xsl folder
                // must be deployed beside the DLL.
                string xslFileName = Path.Combine(Path.GetDirectoryName(asmbly.Location), @"xsl\TransformGetListItemsResults.xsl");
                xslt.Load(xslFileName);
                // The transform output is written as text and parsed again below, so it must be
                // well-formed XML with a single root element.
                xslt.Transform(doc, null, sw);

                XmlDocument newDoc = new XmlDocument();
                newDoc.LoadXml(sw.ToString());
                sw.Close();

                return newDoc;
            }
            catch(Exception ex)
            {
                // Every failure here, including a missing stylesheet and a network error left
                // after the retry, reaches the caller as this one message with the cause inside.
                throw new DeployerCoreException("Failed to retrieve list items.", ex);
            }
        }

        /// <summary>
        /// First tries with the default Windows identity. A WebException gets one retry when
        /// AuthenticationTools returns credentials for the URL; otherwise the original exception is
        /// rethrown with its stack intact.
        /// </summary>
        private XmlDocument CallWebMethodCatch401(string methodName, string serviceUrl, Dictionary<string, object> parameters)
        {
            try
            {
                return CallWebMethod(methodName, serviceUrl, parameters, null);
            }
            catch (WebException wex)
            {
                ICredentials credentials;
                if ((credentials = AuthenticationTools.HandleUnauthorizedException(wex, serviceUrl, GetCredentials)) != null)
                    return CallWebMethod(methodName, serviceUrl, parameters, credentials);
                else
                    throw;
            }
        }

        /// <summary>
        /// Hand-builds a SOAP 1.1 envelope in which each dictionary entry becomes a child element
        /// of the method element, all in the service namespace.
        /// </summary>
        private static XmlDocument CallWebMethod(string methodName, string serviceUrl, 
            Dictionary<string, object> parameters, ICredentials credentials)
        {
            XmlDocument doc = new XmlDocument();

            // initialize the web request
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(serviceUrl);
            wr.Method = "POST";
            // With PreAuthenticate, the request sends an Authorization header once the credentials
            // allow it, rather than waiting for a challenge.
            wr.PreAuthenticate = true;
            // The SOAPAction is the service namespace followed by the method name, and it matches
            // the namespace of the method element written below.
            wr.Headers.Add("SOAPAction", "http://norrevik.com/webservices/" + methodName);
            wr.UserAgent = c_webServiceClientString;

            // use the credentials, if they exist
            // otherwise, use windows authentication
            if (credentials != null)
                wr.Credentials = credentials;
            else
                wr.UseDefaultCredentials = true;

            // set the content-type
            wr.ContentType = "text/xml; charset=utf-8";

            // write out the request xml
            using (Stream s = wr.GetRequestStream())
            using (XmlWriter xw = new XmlTextWriter(s, Encoding.UTF8))
            {
                // Disposing the writer at the end of this block flushes the envelope and closes
                // the request stream, which must happen before GetResponse is called.
                xw.WriteStartDocument();
                xw.WriteStartElement("soap", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                xw.WriteStartElement("soap", "Body", "http://schemas.xmlsoap.org/soap/envelope/");

                // For example, GetListItems with listName "Docs" produces
                // Envelope/Body/GetListItems/listName containing "Docs".
                xw.WriteStartElement(methodName, "http://norrevik.com/webservices/");
                foreach (KeyValuePair<string, object> param in parameters)
                {
                    xw.WriteStartElement(param.Key, "http://norrevik.com/webservices/");
                    // WriteValue writes text, so an XmlNode parameter's OuterXml goes out escaped
                    // ("<Query>" becomes "&lt;Query&gt;"): the server receives the node as a
                    // string, not as child elements.
                    xw.WriteValue(GetParamValue(param.Value));
                    xw.WriteEndElement();
                }
                xw.WriteEndElement(); // methodName

                xw.WriteEndElement(); // Body
                xw.WriteEndElement(); // Envelope
            }

            // get the response
            using (WebResponse wResponse = wr.GetResponse())
            using (Stream responseStream = wResponse.GetResponseStream())
            {
                // An HTTP error status, including a 500 that carries a SOAP fault, makes
                // GetResponse throw a WebException, so Load only sees successful responses.
                doc.Load(responseStream);
                return doc;
            }
        }

        /// <summary>
        /// Turns a parameter into element text: null becomes "", an XmlNode becomes its OuterXml,
        /// and anything else uses ToString, so a rowLimit of "100" is sent as "100".
        /// </summary>
        private static string GetParamValue(object param)
        {
            if (param == null)
                return string.Empty;

            XmlNode node = param as XmlNode;
            if (node != null)
                return node.OuterXml;

            return param.ToString();
        }

        /// <summary>
        /// Returns true or throws; a failed status raises DeployerCoreException, so false is never
        /// returned.
        /// </summary>
        internal bool RemoveDocument(int docId)
        {
            return (bool)InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to remove the document.",
                delegate
                {
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.RemoveDocument(docId);
                    ThrowIfStatusError(statusInfo, "Failed to remove the document.");
                    return true;
                });
        }

        /// <summary>
        /// Uploads a template file under a document type name, creating the type if the lookup
        /// fails.
        /// </summary>
        internal void SetDocumentType(string docTypeName, string fileName, byte[] templateBytes)
        {
            InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to get the document.",
                delegate
                {
                    // encode the template into an infopath attachment
                    // then convert back to a byte array
                    byte[] template =
                        Convert.FromBase64String(InfoPathAttachment.InfoPathAttachment.EncodeFileToBase64(fileName, templateBytes));

                    // GetDocumentType's status decides the branch. On success the existing
                    // definition's indexes, permissions and other settings are kept, and only
                    // Template is replaced.
                    DocumentTypeInfo docType;
                    // if the type exists
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.GetDocumentType(docTypeName, out docType);
                    // Any unsuccessful lookup, whatever its errors, falls through to building a
                    // new minimal definition, which then replaces the stored one under that name.
                    if (statusInfo.Success)
                        // just set the template
                        docType.Template = template;
                    else
                        // if the doc type does not exist, create one uing the template
                        docType = GetDoctypeForTemplate(docTypeName, template);

                    // either way, set the document type
                    statusInfo = DocumentService.SetDocumentType(docType, null, null);

                    // Only the SetDocumentType status is checked; the lookup status above merely
                    // picks the branch.
                    ThrowIfStatusError(statusInfo, "Failed to submit the document type.");

                    return null;
                });
        }

        /// <summary>
        /// Returns the full stored definition, which can be edited and sent back through the
        /// SetDocumentType overload below.
        /// </summary>
        internal DocumentTypeInfo GetDocumentType(string docTypeName)
        {
            return (DocumentTypeInfo)InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to get the document type.",
                delegate
                {
                    DocumentTypeInfo docType;
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.GetDocumentType(docTypeName, out docType);
                    ThrowIfStatusError(statusInfo, "Failed to get the document type.");

                    return docType;
                });
        }

        /// <summary>
        /// Sends a whole document type definition, which creates the type or replaces the one of
        /// the same name.
        /// </summary>
        internal void SetDocumentType(DocumentTypeInfo docType)
        {
            InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to submit the document type.",
                delegate
                {
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.SetDocumentType(docType, null, null);
                    ThrowIfStatusError(statusInfo, "Failed to submit the document type.");

                    return null;
                });
        }

        #endregion

        /// <summary>
        /// Deletes every document of the named type with one service call; the type itself is left
        /// in place.
        /// </summary>
        internal void RemoveAllDocuments(string docTypeName)
        {
            InvokeWebServiceMethod(
                    DocumentService,
                    WebServiceType.Document,
                    "Failed to remove all documents.",
                    delegate
                    {
                        // remove document
                        Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.RemoveAllDocumentsForType(docTypeName);
                        ThrowIfStatusError(statusInfo, "Failed to remove all documents.");

                        return null;
                    });
        }

        /// <summary>
        /// Reads the document file over plain HTTP instead of a SOAP call. For docId 42 the path is
        /// the base URL followed by /Documents/42/file.xml.
        /// </summary>
        internal XmlDocument GetDocument(int docId)
        {
            XmlDocument doc = new XmlDocument();

            // Disposing the stream after Load closes the HTTP response.
            using (Stream stream = GetFileStream(BaseDbxlUrl + "/Documents/" + docId + "/file.xml"))
            {
                doc.Load(stream);
            }

            return doc;
        }

        /// <summary>
        /// The as cast means a null documentInfo from a successful call comes back as null instead
        /// of throwing.
        /// </summary>
        internal DocumentInfo GetDocumentInfo(int docId)
        {
            return InvokeWebServiceMethod(
                    DocumentService,
                    WebServiceType.Document,
                    "GetDocumentSummary Failed",
                    delegate
                    {
                        DocumentInfo documentInfo = null;

                        Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.GetDocument(docId, out documentInfo);
                        ThrowIfStatusError(statusInfo, "GetDocumentSummary failed");

                        return documentInfo;
                    }) as DocumentInfo;
        }

        /// <summary>
        /// Opens a download stream with the Windows identity, and retries once after
        /// AuthenticationTools handles a WebException. The caller owns the returned stream and must
        /// dispose it.
        /// </summary>
        private Stream GetFileStream(string uri)
        {
            WebClient webClient = new WebClient();
            webClient.UseDefaultCredentials = true;
            webClient.Headers[HttpRequestHeader.UserAgent] = c_webServiceClientString;

            try
            {
                // OpenRead returns after the response headers arrive; a 401 surfaces here as a
                // WebException.
                return webClient.OpenRead(uri);
            }
            catch (WebException wex)
            {
                // This overload is given the WebClient itself, so any credentials it obtains apply
                // to the retried OpenRead.
                if (AuthenticationTools.HandleUnauthorizedException(wex, webClient, uri, GetCredentials))
                {
                    // Re-applies the same User-Agent before the retry, so the second request
                    // identifies itself like the first.
                    webClient.Headers[HttpRequestHeader.UserAgent] = c_webServiceClientString;
                    return webClient.OpenRead(uri);
                }
                else
                    throw new DeployerCoreException("Error downloading file: " + uri, wex);
            }
        }

        /// <summary>
        /// Uses the admin proxy; like RemoveDocument it returns true or throws.
        /// </summary>
        internal bool ReshredDocument(int docId)
        {
            return (bool)InvokeWebServiceMethod(
                AdminService,
                WebServiceType.Admin,
                "Failed to reshred the document.",
                delegate
                {
                    Norrevik.Dbxl4.StatusInfo status = AdminService.ReshredDocument(docId);
                    ThrowIfStatusError(status, "Failed to reshred the document.");

                    return true;
                });
        }

        /// <summary>
        /// Sends all edits in one admin call and returns the per-document EditResults array from
        /// the service.
        /// </summary>
        internal EditResults[] BulkEditDocuments(EditDocuments[] documentEdits)
        {
            return (EditResults[])InvokeWebServiceMethod(
                AdminService,
                WebServiceType.Admin,
                "Failed to reshred the document.",
                delegate
                {
                    EditResults[] editResults;
                    Norrevik.Dbxl4.StatusInfo statusInfo = AdminService.BulkEditDocuments(documentEdits, out editResults);
                    ThrowIfStatusError(statusInfo, "Failed to bulk edit the documents.");

                    return editResults;
                });
        }

        /// <summary>
        /// Returns the resource names the resource proxy lists for the document type.
        /// </summary>
        internal string[] ListResources(string docTypeName)
        {
            return (string[])InvokeWebServiceMethod(
                ResourceService,
                WebServiceType.Resource,
                "Failed to list resources.",
                delegate
                {
                    string[] resources = null;
                    Norrevik.Dbxl3.StatusInfo statusInfo = ResourceService.ListResources(docTypeName, out resources);
                    ThrowIfStatusError(statusInfo, "Failed to list resources.");

                    return resources;
                });
        }

        /// <summary>
        /// Creates a resource entry with its name and description; the three trailing arguments are
        /// sent as null.
        /// </summary>
        internal void CreateGlobalResource(string docTypeName, string resourceName, string description)
        {
            InvokeWebServiceMethod(
                ResourceService,
                WebServiceType.Resource,
                "Failed to create a new resource.",
                delegate
                {
                    Norrevik.Dbxl3.StatusInfo statusInfo = ResourceService.CreateResource(docTypeName, resourceName, description,
                        null, null, null);
                    ThrowIfStatusError(statusInfo, "Failed to create a new resource.");

                    return null;
                });
        }

        /// <summary>
        /// Fetches a resource's XML and returns it as a standalone document.
        /// </summary>
        internal XmlDocument GetGlobalResource(string docTypeName, string resourceName)
        {
            XmlNode resourceXml = null;
            InvokeWebServiceMethod(
                ResourceService,
                WebServiceType.Resource,
                "Failed to retrieve a resource.",
                delegate
                {
                    // The out argument writes to resourceXml, a local captured by the anonymous
                    // method, which is how the value leaves the delegate.
                    Norrevik.Dbxl3.StatusInfo statusInfo = ResourceService.GetResourceXml(docTypeName, resourceName, out resourceXml);
                    ThrowIfStatusError(statusInfo, "Failed to retrieve a resource.");

                    return null;
                });

            // Copying through OuterXml gives the caller a new document that is independent of the
            // node returned by the proxy.
            return new XmlDocument { InnerXml = resourceXml.OuterXml };
        }

        internal void RemoveResource(string docTypeName, string resourceName)
        {
            InvokeWebServiceMethod(
                ResourceService,
                WebServiceType.Resource,
                "Failed to delete a resource.",
                delegate
                {
                    Norrevik.Dbxl3.StatusInfo statusInfo = ResourceService.DeleteResource(docTypeName, resourceName);
                    ThrowIfStatusError(statusInfo, "Failed to delete a resource.");

                    return null;
                });
        }

        /// <summary>
        /// Stores the given node as the resource's XML through the resource proxy.
        /// </summary>
        internal void SaveResourceXml(string docTypeName, string resourceName, XmlNode resourceXml)
        {
            InvokeWebServiceMethod(
                ResourceService,
                WebServiceType.Resource,
                "Failed to delete a resource.",
                delegate
                {
                    Norrevik.Dbxl3.StatusInfo statusInfo = ResourceService.SaveResourceXml(docTypeName, resourceName, resourceXml);
                    ThrowIfStatusError(statusInfo, "Failed to set resource xml.");

                    return null;
                });
        }

        /// <summary>
        /// Removes the document type definition through the document service.
        /// </summary>
        internal void RemoveDocumentType(string docTypeName)
        {
            InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to remove the document type.",
                delegate
                {
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.RemoveDocumentType(docTypeName);
                    ThrowIfStatusError(statusInfo, "Failed to remove the document type.");

                    return null;
                });
        }

        /// <summary>
        /// Looks up a type's numeric id, optionally scoped to a domain.
        /// </summary>
        internal long GetDocumentTypeId(long? domainId, string documentTypeName)
        {
            // For example, domainId 12 becomes "##12", while a null domainId sends a null domain
            // string.
            string domainIdString = domainId.HasValue ? "##" + domainId.Value.ToString() : null;

            // The boxed value is an int, so it must be unboxed as int before widening to long;
            // unboxing it directly as long would throw InvalidCastException.
            return (int)InvokeWebServiceMethod(
                DocumentService,
                WebServiceType.Document,
                "Failed to retrieve the document type's id.  Please ensure you are using the correct document type name.",
                delegate
                {
                    int docTypeId;
                    Norrevik.Dbxl2.StatusInfo statusInfo = DocumentService.GetDocumentTypeId(documentTypeName, domainIdString, out docTypeId);
                    ThrowIfStatusError(statusInfo, "Failed to retrieve the document type's id.  Please ensure you are using the correct document type name.");

                    return docTypeId;
                });
        }
    }
}
