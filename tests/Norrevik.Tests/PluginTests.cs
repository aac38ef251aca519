/*
 * Runs the deployer end to end on scenario XML built from strings, checking CoreServices,
 * SolutionTools and TaxonomyTools methods through the files they leave in a Deployer's folder and
 * through each run's exit code and output. Method and OneAction build the action markup,
 * Deployer.Scenario adds the run definitions, and Deployer.Run executes one named run. Later
 * methods read earlier results as /Results/Run/Work/ActionResult[n], so the order of the Method
 * calls fixes every index the XPath arguments use.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Norrevik.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Every argument becomes a LiteralParameter, in the order given. Name, class and literals
        /// are spliced in unescaped, so they must already be valid inside single-quoted attributes
        /// or element text. For example, Method("Trace", "CoreServices", "said") gives &lt;Method
        /// name='Trace'
        /// class='CoreServices'&gt;&lt;LiteralParameter&gt;said&lt;/LiteralParameter&gt;&lt;/Method&gt;.
        /// </summary>
        static string Method(string name, string cls, params string[] literals)
        {
            string method = "<Method name='" + name + "' class='" + cls + "'>";
            foreach (string literal in literals)
                method += "<LiteralParameter>" + literal + "</LiteralParameter>";
            return method + "</Method>";
        }

        /// <summary>
        /// The single action is named Work, which the Go runs invoke and which the XPath arguments
        /// address as /Results/Run/Work.
        /// </summary>
        static string OneAction(string methods)
        {
            return "<ActionDefinition name='Work'><Methods>" + methods + "</Methods></ActionDefinition>";
        }

        [Fact]
        public void CoreServicesWorkOnDocumentsAndResults()
        {
            using (Deployer deployer = new Deployer())
            {
                deployer.Write("doc.xml", "<my:root xmlns:my='urn:my' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'><my:a xsi:nil='true'/><my:b>x</my:b></my:root>");
                // GenerateDocumentFromTemplate is ActionResult[1] and LoadXmlDocument is
                // ActionResult[2]. UpdateXmlNode therefore rewrites the loaded copy's second
                // child, my:b, and Assert checks that node and names bValue, which ExecuteAction
                // later hands to Say as its text variable.
                string scenario = deployer.Scenario(OneAction(
                    Method("GenerateDocumentFromTemplate", "CoreServices", "%DIR%/doc.xml", "/my:root/my:a", "5")
                    + Method("LoadXmlDocument", "CoreServices", "%DIR%/doc.xml")
                    + Method("UpdateXmlNode", "CoreServices", "/Results/Run/Work/ActionResult[2]/*", "*[2]", "changed")
                    + Method("Assert", "CoreServices", "/Results/Run/Work/ActionResult[2]/*/*[2]", "no b", "bValue")
                    + Method("SetVariable", "CoreServices", "copy", "%DIR%/b.xml")
                    + "<Method name='ExportResultXml' class='CoreServices'><LiteralParameter>/Results/Run/Work/ActionResult[2]/*</LiteralParameter>"
                    + "<XPathParameter>$copy</XPathParameter><LiteralParameter>false</LiteralParameter></Method>"
                    + "<Method name='ExecuteAction' class='CoreServices'><LiteralParameter>Say</LiteralParameter><LiteralParameter>text</LiteralParameter><XPathParameter>$bValue</XPathParameter></Method>")
                    + "<ActionDefinition name='Say'><Variables><Variable name='text'/></Variables><Methods>" + Method("Trace", "CoreServices", "said") + "</Methods></ActionDefinition>",
                    "<Run name='Go'><Action name='Work'/></Run>");

                Assert.Equal(0, deployer.Run(scenario, "Go"));

                XmlDocument exported = new XmlDocument();
                exported.Load(Path.Combine(deployer.Folder, "b.xml"));
                // The root's text is exactly "changed", so my:a adds no text: the export holds the
                // file as loaded with my:b rewritten, not the output of the template step.
                Assert.Equal("changed", exported.DocumentElement.InnerText);
                Assert.Contains("said", deployer.Output);
                // The second run finds the b.xml left by the first one and is refused overwriting,
                // so it is expected to fail with exit code 2.
                Assert.Equal(2, deployer.Run(scenario, "Go"));
                Assert.Contains("allowOverwrite=false", deployer.Output);
            }
        }

        [Fact]
        public void AssertFailsOnAnEmptyNodeSet()
        {
            using (Deployer deployer = new Deployer())
            {
                // /Results/Nothing matches no node, so Assert fails the run and its message
                // appears in the output.
                string scenario = deployer.Scenario(OneAction(Method("Assert", "CoreServices", "/Results/Nothing", "nothing there", "v")), "<Run name='Go'><Action name='Work'/></Run>");
                Assert.Equal(2, deployer.Run(scenario, "Go"));
                Assert.Contains("nothing there", deployer.Output);
            }
        }

        [Fact]
        public void SolutionToolsAssembleMapAndExtractSolutions()
        {
            using (Deployer deployer = new Deployer())
            {
                // The manifest lists Expense.dll as the root assembly, but that file exists only
                // in the dll folder, which AssembleSolution receives as its second argument.
                deployer.Write("sol/manifest.xsf", "<xsf:xDocumentClass name='urn:expense' xmlns:xsf='http://schemas.microsoft.com/office/infopath/2003/solutionDefinition'>"
                    + "<xsf:package><xsf:files><xsf:file name='template.xml'/><xsf:file name='Expense.dll'><xsf:fileProperties>"
                    + "<xsf:property name='fileType' value='rootAssembly'/></xsf:fileProperties></xsf:file></xsf:files></xsf:package></xsf:xDocumentClass>");
                deployer.Write("sol/template.xml", "<?mso-infoPathSolution solutionVersion='1.0' name='old'?><root/>");
                deployer.Write("dll/Expense.dll", "assembly");
                deployer.Write("mapping.xml", "<s0:SetDocumentType xmlns:s0='http://norrevik.com/webservices/'><s0:docType><s0:Template/></s0:docType></s0:SetDocumentType>");
                // Because copy already exists as a directory, ExtractMapping into it is expected
                // to write copy/again.cab, which is then compared byte for byte.
                Directory.CreateDirectory(Path.Combine(deployer.Folder, "copy"));
                // The ExtractMapping targets take three shapes: an existing folder, a path ending
                // in manifest.xsf (whose folder receives the solution files) and a path ending in
                // .xsn. The four-argument UpdateMapping replaces the stored cabinet with a freshly
                // assembled solution, and RemoveMapping runs last.
                string scenario = deployer.Scenario(OneAction(
                    Method("AssembleSolution", "SolutionTools", "%DIR%/sol/manifest.xsf", "%DIR%/dll", "%DIR%/Expense.xsn")
                    + Method("ExtractCabinet", "SolutionTools", "%DIR%/Expense.xsn", "%DIR%/ext")
                    + Method("CabFolder", "SolutionTools", "%DIR%/ext", "%DIR%/again.cab")
                    + Method("UpdateMapping", "SolutionTools", "%DIR%/mapping.xml", "%DIR%/again.cab")
                    + Method("ExtractMapping", "SolutionTools", "%DIR%/mapping.xml", "%DIR%/copy")
                    + Method("UpdateMapping", "SolutionTools", "%DIR%/sol/manifest.xsf", "%DIR%/dll", "Expense", "%DIR%/mapping.xml")
                    + Method("ExtractMapping", "SolutionTools", "%DIR%/mapping.xml", "%DIR%/unpacked/manifest.xsf")
                    + Method("ExtractMapping", "SolutionTools", "%DIR%/mapping.xml", "%DIR%/copy.xsn")
                    + Method("RemoveMapping", "SolutionTools", "%DIR%/mapping.xml")),
                    "<Run name='Go'><Action name='Work'/></Run>");

                Assert.Equal(0, deployer.Run(scenario, "Go"));

                // The template's instruction started as name='old'; after assembly it carries the
                // manifest's name and an href to manifest.xsf.
                Assert.Contains("name=\"urn:expense\" href=\"manifest.xsf\"", deployer.Read("ext/template.xml"));
                Assert.Equal("assembly", deployer.Read("unpacked/Expense.dll"));
                Assert.Contains("publishUrl", deployer.Read("unpacked/manifest.xsf"));
                Assert.Equal(File.ReadAllBytes(Path.Combine(deployer.Folder, "again.cab")), File.ReadAllBytes(Path.Combine(deployer.Folder, "copy/again.cab")));
                Assert.True(File.Exists(Path.Combine(deployer.Folder, "copy.xsn")));
                Assert.Equal("", XmlText(deployer, "mapping.xml"));
            }
        }

        /// <summary>
        /// Returns the concatenated text of the root element, so "" means the root holds no text at
        /// all.
        /// </summary>
        static string XmlText(Deployer deployer, string name)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Path.Combine(deployer.Folder, name));
            return document.DocumentElement.InnerText;
        }

        [Fact]
        public void TaxonomyToolsRetargetTaxonomyDocumentsAndTheAdminForm()
        {
            using (Deployer deployer = new Deployer())
            {
                deployer.Write("tax.xml", "<?NorrevikDBXL docid='7' doctype='QdCategory' name='c' author='a' description='d'?><qd:Category xmlns:qd='urn:qd'><qd:HostDocType>Host</qd:HostDocType></qd:Category>");
                deployer.Write("admin/QdConfig.xml", "<Config><Logic><DocType>Old</DocType><CatalogMode>None</CatalogMode></Logic></Config>");
                deployer.Write("adminmap.xml", "<s0:SetDocumentType xmlns:s0='http://norrevik.com/webservices/'><s0:docType><s0:Template/></s0:docType></s0:SetDocumentType>");
                // The nested method's result becomes the argument, so each TaxonomyTools method
                // receives the document generated from the action's file variable.
                string generate = "<PluginParameter><Method name='GenerateDocumentFromTemplate' class='CoreServices'><XPathParameter>$file</XPathParameter></Method></PluginParameter>";
                // Work first cabs the admin folder into admin.xsn and stores it in adminmap.xml,
                // so InstallAdminQForm's file already holds a form.
                string scenario = deployer.Scenario(
                    OneAction(Method("CabFolder", "SolutionTools", "%DIR%/admin", "%DIR%/admin.xsn") + Method("UpdateMapping", "SolutionTools", "%DIR%/adminmap.xml", "%DIR%/admin.xsn"))
                    + "<ActionDefinition name='ImportDoctypeWithTaxonomyAndFlowOverride'><Variables><Variable name='docType' output='true'/><Variable name='overrideDocType' output='true'/><Variable name='file'/></Variables>"
                    + "<Methods><Method name='UpdateTaxonomyDocument' class='TaxonomyTools'>" + generate + "</Method></Methods></ActionDefinition>"
                    + "<ActionDefinition name='InstallAdminQForm'><Variables><Variable name='targetDocType' output='true'/><Variable name='file'/></Variables>"
                    + "<Methods><Method name='UpdateAdminCatalogForm' class='TaxonomyTools'>" + generate + "</Method></Methods></ActionDefinition>",
                    "<Run name='Go'><Action name='Work'/><For path='Run[1]'>"
                    + "<Action name='ImportDoctypeWithTaxonomyAndFlowOverride'><param name='docType'>Host</param><param name='overrideDocType'>New</param><param name='file'>%DIR%/tax.xml</param></Action>"
                    + "<Action name='InstallAdminQForm'><param name='targetDocType'>Expense</param><param name='file'>%DIR%/adminmap.xml</param></Action>"
                    + "</For></Run>");

                Assert.Equal(0, deployer.Run(scenario, "Go", Path.Combine(deployer.Folder, "out.xml")));

                Assert.Contains("<TaxonomyToolsResult>1</TaxonomyToolsResult>", deployer.Read("out.xml"));
                // Only targetDocType, the variable marked output='true', appears on Input. The
                // admin form update is expected to give an empty TaxonomyToolsResult, unlike the
                // "1" from the taxonomy document.
                Assert.Contains("<InstallAdminQForm><Input targetDocType=\"Expense\" /><ActionResult><TaxonomyToolsResult />", deployer.Read("out.xml"));
            }
        }
    }
}
