/*
 * Runs the migration scenarios from the Scenarios folder against Server instances. Migrate builds
 * a Scenario from name/value pairs and executes one run in process, returning its results
 * document. Setup first uses the deployer executable to add doc types and documents to a server.
 * The tests export a doc type or a whole domain to folders and import it into a second Server,
 * transform documents with XSLT and check the result, and drive MainForm in its own application
 * domain to see when its Run button is enabled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Norrevik.DocumentDeployer.Core;
using Xunit;

namespace Norrevik.Tests
{
    /// <summary>
    /// Runs the Migration Tool's scenarios the way MainForm does: through an Instantiator on
    /// MigrationToolConfigUI.xml, with the variables MainForm hands each run.
    /// </summary>
    public class MigrationTests
    {
        /// <summary>
        /// Scenario files and qForm-to-qForm-mini.xsl are read from this folder beside the test
        /// binaries.
        /// </summary>
        static readonly string ScenariosPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Scenarios");

        static XmlDocument Migrate(string scenarioFile, string run, XmlDocument previousResults, params string[] variables)
        {
            Dictionary<string, string> arguments = new Dictionary<string, string>();
            // Variables come as name, value pairs. An odd count makes variables[i + 1] throw, and
            // a repeated name makes Dictionary.Add throw.
            for (int i = 0; i < variables.Length; i += 2)
                arguments.Add(variables[i], variables[i + 1]);

            Instantiator instantiator = new Instantiator("MigrationToolConfigUI.xml");
            // previousResults goes both to the constructor and in as the starting ref value (null
            // when there is none); the method returns whatever ExecuteRun leaves in results.
            Scenario scenario = new Scenario(instantiator, Path.Combine(ScenariosPath, scenarioFile), arguments, previousResults);
            XmlDocument results = previousResults;
            scenario.ExecuteRun(run, ref results);
            return results;
        }

        /// <summary>
        /// Expense (bob, ann, cy) in the given domain, and the QdCategory and QdEmailFlow types with
        /// one document hosted by Expense each and a category hosted by Other.
        /// </summary>
        static void Setup(Deployer deployer, Server server, string domain)
        {
            deployer.Write("category.xml", "<qd:Category xmlns:qd='urn:qd'><qd:HostDocType>Expense</qd:HostDocType></qd:Category>");
            deployer.Write("other.xml", "<qd:Category xmlns:qd='urn:qd'><qd:HostDocType>Other</qd:HostDocType></qd:Category>");
            deployer.Write("flow.xml", "<qd:Flow xmlns:qd='urn:qd'><qd:HostDocType>Expense</qd:HostDocType></qd:Flow>");
            string add = "";
            // Builds one AddDocument call for each type/file pair. Each call loads the XML written
            // above and passes the file name, "me" and "d" as literals.
            foreach (string[] document in new[] { new[] { "QdCategory", "category" }, new[] { "QdCategory", "other" }, new[] { "QdEmailFlow", "flow" } })
                add += "<Method name='AddDocument' class='CoreServices'><LiteralParameter>" + document[0] + "</LiteralParameter><PluginParameter>"
                    + ServerTests.Call("LoadXmlDocument", "%DIR%/" + document[1] + ".xml") + "</PluginParameter><LiteralParameter>" + document[1]
                    + "</LiteralParameter><LiteralParameter>me</LiteralParameter><LiteralParameter>d</LiteralParameter></Method>";
            // The Taxonomy action registers QdCategory and QdEmailFlow from Expense.xsn and then
            // adds the three documents.
            string scenario = ServerTests.Scenario(deployer, ServerTests.Action("Taxonomy", ServerTests.Call("SetDocumentType", "QdCategory", "%DIR%/Expense.xsn")
                + ServerTests.Call("SetDocumentType", "QdEmailFlow", "%DIR%/Expense.xsn") + add), "<Run name='Taxonomy'><Action name='Taxonomy'/></Run>");
            // Setup and then Taxonomy must each exit with 0 against the given server before a test
            // goes on.
            Assert.Equal(0, deployer.Run(scenario, "Setup", "--DBXLUrl=" + server.Url));
            Assert.Equal(0, deployer.Run(scenario, "Taxonomy", "--DBXLUrl=" + server.Url));
        }

        [Fact]
        public void ExportsADocTypeAndImportsItIntoAnotherServer()
        {
            using (Server source = new Server("--domains=1:Sales"))
            using (Server target = new Server("--domains=7:Target"))
            using (Deployer deployer = new Deployer())
            {
                Setup(deployer, source, "0");
                string export = Path.Combine(deployer.Folder, "export");

                XmlDocument domains = Migrate("Migrate.xml", "ListDomains", null, "DBXLUrl", source.Url);
                // The source server was started with domain 1:Sales, so the joined row cells read
                // "1 Sales".
                Assert.Equal("1 Sales", string.Join(" ", domains.SelectNodes("/Results/Run/ListDomains/ActionResult/Rows/row/*").Cast<XmlNode>().Select(n => n.InnerText)));
                XmlDocument docTypes = Migrate("Migrate.xml", "ListDomainDocTypes", null, "DBXLUrl", source.Url, "domainId", "0");
                // The Expense doc type's ID is looked up by name in domain 0 rather than assumed.
                string expenseId = docTypes.SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row[Name='Expense']/ID").InnerText;

                // With all four options on, the export writes mapping, documents, taxonomy and
                // flow folders under export.
                Migrate("Migrate.xml", "ExportFullDoctype", null, "DBXLUrl", source.Url, "documentsDocType", expenseId, "documentsDocTypeName", "Expense",
                    "exportRoot", export, "optionDocuments", "true", "optionMapping", "true", "optionTaxonomy", "true", "optionFlow", "true");

                Assert.True(File.Exists(Path.Combine(export, "Expense/mapping.xml")));
                // Three files are expected in Expense/Documents; QdCategory/Expense and
                // QdFlow/Expense hold one file each.
                Assert.Equal(3, Directory.GetFiles(Path.Combine(export, "Expense/Documents")).Length);
                Assert.Single(Directory.GetFiles(Path.Combine(export, "QdCategory/Expense")));
                Assert.Single(Directory.GetFiles(Path.Combine(export, "QdFlow/Expense")));

                // Both import calls share these arguments; taxonomy and flow are switched off, so
                // only documents and mapping are imported.
                string[] import = { "DBXLUrl", target.Url, "documentsDocType", "Expense", "domainId", "7", "importRoot", export,
                    "optionDocuments", "true", "optionMapping", "true", "optionTaxonomy", "false", "optionFlow", "false", "databaseServer", "(LOCAL)", "initialCatalog", "x" };
                // The import runs twice. The inner call starts from docTypes, and the outer call
                // receives the inner call's results as previousResults.
                Migrate("Migrate.xml", "ImportFullDoctype", Migrate("Migrate.xml", "ImportFullDoctype", docTypes, import), import);

                XmlDocument imported = Migrate("Migrate.xml", "ListDomainDocTypes", null, "DBXLUrl", target.Url, "domainId", "7");
                Assert.Equal("Expense", imported.SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row/Name").InnerText);
                XmlDocument names = Migrate("ReshredDocuments.xml", "ReshredDocuments", null, "DBXLUrl", target.Url, "docType",
                    imported.SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row/ID").InnerText);
                // The second ActionResult of the reshred run is expected to read "6" for the
                // imported doc type.
                Assert.Equal("6", names.SelectSingleNode("/Results/Run/ReshredDocuments/ActionResult[2]/DbxlResult").InnerText);
            }
        }
    
        [Fact]
        public void ExportsAndImportsWholeDomains()
        {
            using (Server source = new Server("--domains=1:Sales"))
            using (Server target = new Server("--domains=7:Target"))
            using (Deployer deployer = new Deployer())
            {
                Setup(deployer, source, "0");
                string mapping = Path.Combine(deployer.Folder, "mapping.xml");
                // Only the mapping is exported for doc type 1 and then imported back into domain 1
                // of the same source server.
                Migrate("Migrate.xml", "ExportFullDoctype", null, "DBXLUrl", source.Url, "documentsDocType", "1", "documentsDocTypeName", "Expense",
                    "exportRoot", deployer.Folder, "optionDocuments", "false", "optionMapping", "true", "optionTaxonomy", "false", "optionFlow", "false");
                Migrate("Migrate.xml", "ImportFullDoctype", null, "DBXLUrl", source.Url, "documentsDocType", "Expense", "domainId", "1", "importRoot", deployer.Folder,
                    "optionDocuments", "false", "optionMapping", "true", "optionTaxonomy", "false", "optionFlow", "false", "databaseServer", "", "initialCatalog", "");
                string domains = Path.Combine(deployer.Folder, "domains");

                // The whole of domain 1 is exported with every option on, and the output lands in
                // a subfolder named after the domain, Sales.
                Migrate("Migrate.xml", "ExportDomain", null, "DBXLUrl", source.Url, "domainId", "1", "domainName", "Sales", "optionDocuments", "true",
                    "optionFlow", "true", "optionMapping", "true", "optionTaxonomy", "true", "exportRoot", domains);

                // Folder names are sorted so the comparison does not depend on the order the file
                // system lists them in.
                Assert.Equal(new[] { "Expense", "QdCategory", "QdFlow" }, Directory.GetDirectories(Path.Combine(domains, "Sales")).Select(Path.GetFileName).OrderBy(n => n).ToArray());
                Assert.Equal(3, Directory.GetFiles(Path.Combine(domains, "Sales/Expense/Documents")).Length);

                // The import reads from the Sales folder and writes into domain 7 of the target
                // server.
                Migrate("Migrate.xml", "ImportDomain", null, "DBXLUrl", target.Url, "domainId", "7", "importRoot", Path.Combine(domains, "Sales"),
                    "customRemapPath", "", "initialCatalog", "FBDB_Target", "doOverrideConnectionString", "false");

                XmlDocument imported = Migrate("Migrate.xml", "ListDomainDocTypes", null, "DBXLUrl", target.Url, "domainId", "7");
                // One string checks both values: the imported doc type's name, Expense, and the
                // reshred count, 3.
                Assert.Equal("Expense 3", imported.SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row/Name").InnerText + " "
                    + Migrate("ReshredDocuments.xml", "ReshredDocuments", null, "DBXLUrl", target.Url, "docType", imported.SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row/ID").InnerText)
                        .SelectSingleNode("/Results/Run/ReshredDocuments/ActionResult[2]/DbxlResult").InnerText);
            }
        }

        [Fact]
        public void TransformsEveryDocumentIntoTheTargetType()
        {
            using (Server server = new Server())
            using (Deployer deployer = new Deployer())
            {
                Setup(deployer, server, "0");
                // The stylesheet turns each expense into a Claim holding the text of my:who, and
                // exclude-result-prefixes keeps the my namespace out of the output.
                deployer.Write("upper.xsl", "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:my='urn:my' exclude-result-prefixes='my'>"
                    + "<xsl:template match='/'><Claim><xsl:value-of select='/my:expense/my:who'/></Claim></xsl:template></xsl:stylesheet>");
                string qdCategory = Migrate("Migrate.xml", "ListDomainDocTypes", null, "DBXLUrl", server.Url, "domainId", "0")
                    .SelectSingleNode("/Results/Run/ListDomainDocTypes/ActionResult/Rows/row[Name='QdCategory']/ID").InnerText;

                // Every document of doc type 1 is transformed into QdCategory, and each transform
                // yields one DbxlResult, three in all.
                XmlDocument results = Migrate("Migrate.xml", "TransformDocuments", null, "sourceDocType", "1", "destDocType", qdCategory,
                    "transformFilePath", Path.Combine(deployer.Folder, "upper.xsl"), "DBXLUrl", server.Url, "domainId", "0", "customRemapPath", "");

                Assert.Equal(3, results.SelectNodes("/Results/Run/TransformDocument/ActionResult/DbxlResult").Count);
                // The transform then goes back from QdCategory to type 1, and the last
                // TransformDocument's result is used as the name of the newest copy.
                string copied = Migrate("Migrate.xml", "TransformDocuments", null, "sourceDocType", qdCategory, "destDocType", "1",
                    "transformFilePath", Path.Combine(ScenariosPath, "qForm-to-qForm-mini.xsl"), "DBXLUrl", server.Url, "domainId", "0", "customRemapPath", "")
                    .SelectSingleNode("/Results/Run/TransformDocument[last()]/ActionResult/DbxlResult").InnerText;
                // The copy is downloaded to the copy folder, where it appears as that name plus
                // ".xml".
                string download = ServerTests.Scenario(deployer, ServerTests.Action("Get", ServerTests.Call("DownloadDocument", copied, "%DIR%/copy")), "<Run name='Get'><Action name='Get'/></Run>");
                Assert.Equal(0, deployer.Run(download, "Get", "--DBXLUrl=" + server.Url));
                // Comparing the root's OuterXml ignores any declaration or whitespace outside the
                // root; "cy" is expected from the last transformed document.
                Assert.Equal("<Claim>cy</Claim>", new XmlDocument { InnerXml = deployer.Read("copy/" + copied + ".xml") }.DocumentElement.OuterXml);
            }
        }

        /// <summary>
        /// Processes window messages and sleeps 100 ms between checks. The assertion fails once 300
        /// waits pass without done becoming true, which is about 30 seconds.
        /// </summary>
        static void Pump(System.Func<bool> done)
        {
            for (int tries = 0; !done(); tries++)
            {
                Assert.True(tries < 300, "The window did not get there.");
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Mono hands every worker completion to the thread that first made a control, so the window
        /// gets an application domain of its own, where its thread is that first one.
        /// </summary>
        [Fact]
        public void TheWindowStartsNothingWhileALoadRunsOrWithoutAnImportDomain()
        {
            using (Server server = new Server("--domains=1:Sales"))
            using (Deployer deployer = new Deployer())
            {
                // An Expense folder under the import path is what the window is expected to offer
                // as a second local configuration.
                Directory.CreateDirectory(Path.Combine(deployer.Folder, "Expense"));
                // The new domain reuses the current setup, so it resolves the same assemblies.
                // Values cross into it through SetData because the callback is static.
                System.AppDomain domain = System.AppDomain.CreateDomain("window", null, System.AppDomain.CurrentDomain.SetupInformation);
                domain.SetData("url", server.Url);
                domain.SetData("folder", deployer.Folder);
                // DoCallBack runs UseTheWindow inside the new domain and returns only when it
                // finishes.
                domain.DoCallBack(UseTheWindow);

                // UseTheWindow records any exception as "failure", so null means every step in the
                // window passed.
                Assert.Null(domain.GetData("failure"));
            }
        }

        static void UseTheWindow()
        {
            // Port 0 lets the system pick a free loopback port. The listener accepts nothing until
            // asked, so a request sent to it waits with no reply.
            System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            silent.Start();
            // Windows Forms needs an STA thread. An exception on this thread would not reach the
            // test, so it is caught and stored in the domain data.
            System.Threading.Thread window = new System.Threading.Thread(() =>
            {
                try
                {
                    using (Norrevik.MigrationTool.UI.MainForm form = new Norrevik.MigrationTool.UI.MainForm())
                    {
                        form.Show();
                        // The search covers nested controls and takes the first match; a missing
                        // name makes the [0] index throw.
                        System.Func<string, System.Windows.Forms.Control> find = name => form.Controls.Find(name, true)[0];
                        System.Func<string, System.Windows.Forms.ComboBox> combo = name => (System.Windows.Forms.ComboBox)find(name);
                        find("comboBoxDbxlUrl").Text = (string)System.AppDomain.CurrentDomain.GetData("url");
                        ((System.Windows.Forms.TabControl)find("tabControlMain")).SelectedIndex = 1;
                        find("textBoxImportPath").Text = (string)System.AppDomain.CurrentDomain.GetData("folder");
                        ((System.Windows.Forms.Button)find("buttonLoadImportedConfigurations")).PerformClick();
                        // The list loads asynchronously, so the test waits for two entries before
                        // selecting the second.
                        Pump(() => combo("comboBoxLocalConfigurations").Items.Count == 2);
                        combo("comboBoxLocalConfigurations").SelectedIndex = 1;
                        // A configuration is chosen but no import domain is, so Run must stay
                        // disabled.
                        Assert.False(find("buttonRun").Enabled);

                        ((System.Windows.Forms.Button)find("buttonLoad")).PerformClick();
                        // Load fetches the domains; the test waits until three entries are present
                        // and Load is enabled again.
                        Pump(() => combo("comboBoxDomainsImportTab").Items.Count == 3 && find("buttonLoad").Enabled);
                        combo("comboBoxDomainsImportTab").SelectedIndex = 2;
                        Assert.True(find("buttonRun").Enabled);

                        // Pointing the URL at the silent listener makes the next domain load hang
                        // with no reply.
                        find("comboBoxDbxlUrl").Text = "http://127.0.0.1:" + ((System.Net.IPEndPoint)silent.LocalEndpoint).Port;
                        combo("comboBoxDomains").SelectedIndex = 2;
                        // While that load is pending, both Run and the other tab's domain list
                        // must be disabled.
                        Assert.False(find("buttonRun").Enabled || combo("comboBoxDomainsOtherTab").Enabled);
                        Pump(() => silent.Pending());
                        // Closing the accepted connection ends the pending load, after which Load
                        // has to become enabled again.
                        silent.AcceptTcpClient().Close();
                        Pump(() => find("buttonLoad").Enabled);
                    }
                }
                catch (System.Exception e)
                {
                    System.AppDomain.CurrentDomain.SetData("failure", e.ToString());
                }
            });
            window.SetApartmentState(System.Threading.ApartmentState.STA);
            window.Start();
            // Join blocks until the window thread ends, and only then is the listener stopped.
            window.Join();
            silent.Stop();
        }
}
}
