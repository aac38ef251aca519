/*
 * Drives CoreServices methods against a live DbxlServer started per test, passing its Url as
 * --DBXLUrl. Scenario builds the Expense template cabinet with gcab and supplies the Setup, Add
 * and EnumerateDocumentIds actions that each test extends. The Setup run must execute first on
 * each new server, because later runs rely on the type and documents it creates. Results in
 * out.xml are read back with Results and queried by XPath, where a method's position within its
 * action gives its ActionResult index.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace Norrevik.Tests
{
    public class ServerTests
    {
        const string Template = "<?mso-infoPathSolution name='urn:expense'?><my:expense xmlns:my='urn:my'><my:who/><my:amount>0</my:amount></my:expense>";

        /// <summary>
        /// Arguments starting with "$" or "=" become XPathParameters and all others
        /// LiteralParameters. Leading "=" characters are stripped but "$" is kept, so "=/Results/x"
        /// becomes the XPath /Results/x and "$who" stays $who. An XPath without a prefix, as
        /// ReshredMatchedDocuments receives, remains a literal.
        /// </summary>
        internal static string Call(string name, params string[] literals)
        {
            string method = "<Method name='" + name + "' class='CoreServices'>";
            foreach (string literal in literals)
                method += literal.StartsWith("$") || literal.StartsWith("=")
                    ? "<XPathParameter>" + literal.TrimStart('=') + "</XPathParameter>" : "<LiteralParameter>" + literal + "</LiteralParameter>";
            return method + "</Method>";
        }

        internal static string Action(string name, string methods, string variables = "")
        {
            return "<ActionDefinition name='" + name + "'><Variables>" + variables + "</Variables><Methods>" + methods + "</Methods></ActionDefinition>";
        }

        /// <summary>
        /// Writes the Expense template cabinet and a scenario whose run Setup creates the doc type
        /// and adds the documents bob (5), ann (7) and cy (1).
        /// </summary>
        internal static string Scenario(Deployer deployer, string actionDefinitions, string runs, string head = "")
        {
            // The cabinet must exist before any run, since SetDocumentType reads
            // %DIR%/Expense.xsn; a nonzero gcab exit fails the test at once.
            deployer.Write("x/template.xml", Template);
            Assert.Equal(0, RunCab(deployer));
            // Add names each document after its who value, with author "me" and description "d".
            // EnumerateDocumentIds returns DocId, Name and amount for documents whose filter field
            // equals value, and its id variable is what Input/@id matches later.
            return deployer.Scenario(Action("Setup", Call("SetDocumentType", "Expense", "%DIR%/Expense.xsn"))
                + Action("Add", "<Method name='AddDocument' class='CoreServices'><LiteralParameter>Expense</LiteralParameter><PluginParameter>"
                    + Call("GenerateDocument", "Expense", "/my:expense/my:who", "$who", "/my:expense/my:amount", "$amount")
                    + "</PluginParameter><XPathParameter>$who</XPathParameter><LiteralParameter>me</LiteralParameter><LiteralParameter>d</LiteralParameter></Method>",
                    "<Variable name='who'/><Variable name='amount'/>")
                + Action("EnumerateDocumentIds", Call("EnumerateDocumentIds", "db", "Expense", "DocId;Name;amount", "$filter", "$value"),
                    "<Variable name='id' output='true'/><Variable name='filter'/><Variable name='value'/>")
                + actionDefinitions,
                "<Run name='Setup'><Action name='Setup'/><Action name='Add'><param name='who'>bob</param><param name='amount'>5</param></Action>"
                + "<Action name='Add'><param name='who'>ann</param><param name='amount'>7</param></Action>"
                + "<Action name='Add'><param name='who'>cy</param><param name='amount'>1</param></Action></Run>" + runs, head);
        }

        static int RunCab(Deployer deployer)
        {
            using (System.Diagnostics.Process gcab = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("gcab", "-c -n \"" + Path.Combine(deployer.Folder, "Expense.xsn") + "\" \"" + Path.Combine(deployer.Folder, "x/template.xml") + "\"") { UseShellExecute = false }))
            {
                gcab.WaitForExit();
                return gcab.ExitCode;
            }
        }

        static XmlDocument Results(Deployer deployer)
        {
            string text = deployer.Read("out.xml");
            XmlDocument results = new XmlDocument();
            // Parsing starts at "<Results", skipping anything before the root element; if that tag
            // is absent, IndexOf gives -1 and Substring throws.
            results.LoadXml(text.Substring(text.IndexOf("<Results")));
            return results;
        }

        [Fact]
        public void DocumentsAreAddedListedDownloadedEditedAndRemoved()
        {
            // The two configured domains are expected back from EnumerateDomains in this order,
            // Sales then Finance.
            using (Server server = new Server("--domains=1:Sales,2:Finance"))
            using (Deployer deployer = new Deployer())
            {
                deployer.Write("edits.xml", "<Directives><EditDocuments><docIds><docId>2</docId><docId>3</docId></docIds>"
                    + "<newValues><newValue>99</newValue></newValues><xpaths><xpath>/my:expense/my:amount</xpath></xpaths></EditDocuments></Directives>");
                // Work's results are ActionResult[1] to [7] in this order: domains; doc types of
                // domain 0; the Expense type's document ids, found through [2]; the bulk edit; the
                // download of the second id in [3]; the reshred of document 2; and the reshred of
                // every DocId in [3].
                string scenario = Scenario(deployer,
                    Action("Work", Call("EnumerateDomains") + Call("EnumerateDomainDocTypes", "0")
                        + Call("EnumerateDocIdsForDocType", "=/Results/Run/Work/ActionResult[2]/Rows/row[Name='Expense']/ID")
                        + Call("BulkEditDocuments", "%DIR%/edits.xml")
                        + Call("DownloadDocument", "=/Results/Run/Work/ActionResult[3]/Rows/row[2]/DocId", "%DIR%/down")
                        + Call("ReshredDocument", "2") + Call("ReshredMatchedDocuments", "/Results/Run/Work/ActionResult[3]/Rows/row/DocId"))
                    + Action("Remove", Call("RemoveMatchedDocuments", "Work", "bobs") + Call("RemoveDocument", "3")
                        + Call("RemoveMatchedDocuments", "/Results/Run/EnumerateDocumentIds[Input/@id='all']/ActionResult/Rows/row[Name='cy']/DocId"))
                    + Action("RemoveAll", Call("RemoveAllDocuments", "Expense") + Call("RemoveDocumentType", "Expense")),
                    "<Run name='Work'><Action name='EnumerateDocumentIds'><param name='id'>bobs</param><param name='filter'>who</param><param name='value'>bob</param></Action>"
                    + "<Action name='Work'/></Run><Run name='Remove'><Action name='EnumerateDocumentIds'><param name='id'>all</param><param name='filter'>Author</param><param name='value'>me</param></Action>"
                    + "<Action name='Remove'/><Action name='RemoveAll'/></Run>");
                string url = "--DBXLUrl=" + server.Url;

                // Setup adds bob, ann and cy, which the checks below expect to carry the ids 2, 3
                // and 4.
                Assert.Equal(0, deployer.Run(scenario, "Setup", url));
                Assert.Equal(0, deployer.Run(scenario, "Work", Path.Combine(deployer.Folder, "out.xml"), url));

                XmlDocument results = Results(deployer);
                Assert.Equal("2", results.SelectSingleNode("/Results/Run/EnumerateDocumentIds/ActionResult/Rows/row[Name='bob' and amount='5']/DocId").InnerText);
                Assert.Equal("Sales,Finance", results.SelectSingleNode("/Results/Run/Work/ActionResult[1]/Rows/row[1]/Name").InnerText + "," + results.SelectSingleNode("/Results/Run/Work/ActionResult[1]/Rows/row[2]/Name").InnerText);
                Assert.Equal("<Rows><row><DocId>2</DocId></row><row><DocId>3</DocId></row><row><DocId>4</DocId></row></Rows>", results.SelectSingleNode("/Results/Run/Work/ActionResult[3]").InnerXml);
                // The edits list two docIds, 2 and 3, which are bob and ann; the result expected
                // is 2.
                Assert.Equal("2", results.SelectSingleNode("/Results/Run/Work/ActionResult[4]/DbxlResult/BulkEditResult").InnerText);
                Assert.Equal("3", results.SelectSingleNode("/Results/Run/Work/ActionResult[7]/DbxlResult").InnerText);
                XmlDocument downloaded = new XmlDocument();
                downloaded.Load(Path.Combine(deployer.Folder, "down/3.xml"));
                // Document 3 is ann after the edit, so its root text joins who and amount as
                // "ann99".
                Assert.Equal("ann99", downloaded.DocumentElement.InnerText);
                Assert.Contains("docid=\"3\" doctype=\"Expense\" name=\"ann\" author=\"me\"", downloaded.OuterXml);

                // The same out.xml serves as the import log and as the new output, so
                // RemoveMatchedDocuments can name the Work run's bobs result. The three removals
                // are expected to report 1, 0 and 1.
                Assert.Equal(0, deployer.Run(scenario, "Remove", Path.Combine(deployer.Folder, "out.xml"), url, "-importLog=" + Path.Combine(deployer.Folder, "out.xml")));
                Assert.Equal("1 0 1", string.Join(" ", new[] { 1, 2, 3 }.Select(i => Results(deployer).SelectSingleNode("/Results/Run/Remove/ActionResult[" + i + "]/DbxlResult").InnerText)));
                // The previous Remove run ended with RemoveDocumentType, so this rerun is expected
                // to fail at its first enumeration with exit code 2.
                Assert.Equal(2, deployer.Run(scenario, "Remove", url));
                Assert.Contains("Failed to enumerate documents.", deployer.Output);
            }
        }
    
        [Fact]
        public void ResourcesAreCreatedSavedExportedAndRemoved()
        {
            using (Server server = new Server())
            using (Deployer deployer = new Deployer())
            {
                deployer.Write("rates.xml", "<Rates><Rate>1</Rate></Rates>");
                // SaveResourceXmlFromXPath stores ActionResult[2] as copy. Because rates is
                // removed at [7], ListResources at [8] shows only copy, and the second removal at
                // [9] fails the run.
                string scenario = Scenario(deployer, Action("Resources",
                    Call("CreateGlobalResource", "Expense", "rates", "the rates") + Call("SaveResourceXml", "Expense", "rates", "%DIR%/rates.xml")
                    + Call("CreateGlobalResource", "Expense", "copy", "a copy") + Call("SaveResourceXmlFromXPath", "Expense", "copy", "/Results/Run/Resources/ActionResult[2]")
                    + Call("ExportGlobalResource", "Expense", "rates", "%DIR%/export/rates.xml") + Call("ExportGlobalResource", "Expense", "copy", "%DIR%/export/copy.xml")
                    + Call("RemoveResource", "Expense", "rates") + Call("ListResources", "Expense") + Call("RemoveResource", "Expense", "rates")),
                    "<Run name='Resources'><Action name='Resources'/></Run>");

                Assert.Equal(0, deployer.Run(scenario, "Setup", "--DBXLUrl=" + server.Url));
                Assert.Equal(2, deployer.Run(scenario, "Resources", Path.Combine(deployer.Folder, "out.xml"), "--DBXLUrl=" + server.Url));

                Assert.Contains("Failed to delete a resource.", deployer.Output);
                Assert.Equal("1", XmlText(deployer, "export/rates.xml"));
                Assert.Equal("0", XmlText(deployer, "export/copy.xml"));
                Assert.Equal("<DbxlResult><ResourceName>copy</ResourceName></DbxlResult>", Results(deployer).SelectSingleNode("/Results/Run/Resources/ActionResult[8]").InnerXml);
            }
        }

        static string XmlText(Deployer deployer, string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(deployer.Folder, name));
            return document.DocumentElement.InnerText;
        }

        [Fact]
        public void ObjectModelCallsFromAScenarioClassLogInWithTheGivenCredentials()
        {
            using (Server server = new Server("--user=alice --password=secret"))
            using (Deployer deployer = new Deployer())
            {
                // Keyed is compiled from this source through the scenario's Classes entry. Store
                // gets the object model from the deployer ahead of its two XPath arguments, and
                // returns a Stored element carrying the id, the name and the type id.
                deployer.Write("Keyed.cs", "using System.Xml; using Norrevik.DocumentDeployer.Core; public class Keyed {"
                    + "public XmlNode Store(IDeployerObjectModel model, string key, string text) {"
                    + "string id = model.AddDocumentWithKey(\"Expense\", \"<note>\" + text + \"</note>\", \"n-\" + key, \"me\", \"keyed\", key, \"2026-12-14T00:00:00\");"
                    + "XmlDocument d = new XmlDocument(); d.LoadXml(\"<Stored/>\"); d.DocumentElement.SetAttribute(\"id\", id);"
                    + "d.DocumentElement.SetAttribute(\"name\", model.GetDocumentInfo(int.Parse(id)).Name);"
                    + "d.DocumentElement.SetAttribute(\"type\", model.GetDocumentTypeId(null, \"Expense\").ToString()); return d.DocumentElement; } }");
                string store = "<Method name='Store' class='Keyed'><XPathParameter>$key</XPathParameter><XPathParameter>$text</XPathParameter></Method>";
                string scenario = Scenario(deployer, Action("Store", store, "<Variable name='key'/><Variable name='text'/>"),
                    "<Run name='Keyed'><Action name='Store'><param name='key'>k1</param><param name='text'>first</param></Action>"
                    + "<Action name='Store'><param name='key'>k2</param><param name='text'>second</param></Action>"
                    + "<Action name='Store'><param name='key'>k1</param><param name='text'>again</param></Action>"
                    + "<Action name='Add'><param name='who'>dan</param><param name='amount'>1</param></Action>"
                    + "<Action name='EnumerateDocumentIds'><param name='id'>e</param><param name='filter'>Description</param><param name='value'>keyed</param></Action></Run>",
                    "<Classes><Class Alias='Keyed' Name='Keyed' Assembly='KeyedAssembly' Source='%DIR%/Keyed.cs'/></Classes>");
                string[] login = { "--DBXLUrl=" + server.Url, "--Username=alice", "--Password=secret" };

                Assert.Equal(0, deployer.Run(scenario, "Setup", login[0], login[1], login[2]));
                Assert.Equal(0, deployer.Run(scenario, "Keyed", Path.Combine(deployer.Folder, "out.xml"), login[0], login[1], login[2]));

                XmlDocument results = Results(deployer);
                // Setup leaves documents 2 to 4, so k1 gets 5 and k2 gets 6. Storing k1 again is
                // expected to return 5 and the name n-k1, reusing the keyed document instead of
                // adding another.
                Assert.Equal("5 n-k1 1|6 n-k2 1|5 n-k1 1", string.Join("|", results.SelectNodes("/Results/Run/Store/ActionResult/Stored").Cast<XmlElement>()
                    .Select(e => e.GetAttribute("id") + " " + e.GetAttribute("name") + " " + e.GetAttribute("type"))));
                // Only the two keyed documents have description "keyed"; dan's document from Add
                // has "d".
                Assert.Equal("n-k1 n-k2", string.Join(" ", results.SelectNodes("/Results/Run/EnumerateDocumentIds/ActionResult/Rows/row/Name").Cast<XmlNode>().Select(n => n.InnerText)));
                // A wrong password is expected to end the run with exit code 3, not the 2 of a
                // failed method.
                Assert.Equal(3, deployer.Run(scenario, "Setup", login[0], login[1], "--Password=wrong"));
            }
        }

        [Fact]
        public void UnknownDocTypesAndDocumentsFailWithTheServersError()
        {
            using (Server server = new Server())
            using (Deployer deployer = new Deployer())
            {
                string scenario = Scenario(deployer, Action("NoType", Call("GenerateDocument", "Nope")) + Action("NoDocument", Call("RemoveDocument", "42")),
                    "<Run name='NoType'><Action name='NoType'/></Run><Run name='NoDocument'><Action name='NoDocument'/></Run>");

                Assert.Equal(2, deployer.Run(scenario, "NoType", "--DBXLUrl=" + server.Url));
                Assert.Contains("Failed to get template from document type.", deployer.Output);
                // The deployer's own failure text is expected first, followed by the server's 404
                // status and message.
                Assert.Contains("404 : Document type not found: Nope", deployer.Output);
                Assert.Equal(2, deployer.Run(scenario, "NoDocument", "--DBXLUrl=" + server.Url));
                Assert.Contains("404 : Document not found: 42", deployer.Output);
            }
        }

        [Fact]
        public void WithoutAUserNameTheCredentialsDialogAsksForOne()
        {
            using (Server server = new Server("--user=alice --password=secret"))
            using (Deployer deployer = new Deployer())
            {
                string scenario = Scenario(deployer, "", "");
                XmlDocument results = null;
                System.Exception failure = null;
                // Windows Forms needs an STA thread to show the prompt. Any exception is stored in
                // failure and asserted after Join, rather than being lost on that thread.
                System.Threading.Thread run = new System.Threading.Thread(() =>
                {
                    try
                    {
                        Norrevik.DocumentDeployer.Core.Instantiator instantiator = new Norrevik.DocumentDeployer.Core.Instantiator(Path.Combine(Deployer.BinPath, "DocumentDeployerConfig.xml"));
                        // The options hold DBXLUrl but no Username, which is the case that opens
                        // the credentials prompt.
                        new Norrevik.DocumentDeployer.Core.Scenario(instantiator, scenario, new System.Collections.Generic.Dictionary<string, string> { { "DBXLUrl", server.Url } }, (string)null)
                            .ExecuteRun("Setup", ref results);
                    }
                    catch (System.Exception e)
                    {
                        failure = e;
                    }
                });
                run.SetApartmentState(System.Threading.ApartmentState.STA);
                run.Start();

                System.Windows.Forms.Form prompt = null;
                // Polls Application.OpenForms for the prompt, up to 100 checks 100 ms apart.
                for (int tries = 0; prompt == null && tries < 100; tries++)
                {
                    System.Threading.Thread.Sleep(100);
                    prompt = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault(form => form is MeldaRix.CredentialsPrompt);
                }
                Assert.NotNull(prompt);
                // Invoke performs the edits on the thread that owns the form. Controls are looked
                // up by name among the form's direct children, and clicking OK lets the blocked
                // run continue.
                prompt.Invoke((System.Action)(() =>
                {
                    prompt.Controls["textBoxLogin"].Text = "alice";
                    prompt.Controls["textBoxPassword"].Text = "secret";
                    ((System.Windows.Forms.Button)prompt.Controls["buttonOk"]).PerformClick();
                }));
                run.Join();

                Assert.Null(failure);
                Assert.Equal(3, results.SelectNodes("/Results/Run/Add/ActionResult/DbxlResult").Count);
            }
        }
}
}
