/*
 * Runs the deployer executable end to end through Deployer for several cases. These are usage
 * text, listing runs and variables, actions with parameters, For loops over an imported log, and
 * method conditions and tags. They also cover classes compiled from source with constructor
 * arguments, imported action definitions, and error reporting. Each test builds a scenario string,
 * runs the process and checks three things: the exit code (0 on success, 1 with no arguments, 2 on
 * failure), the captured output, and the results file parsed by Results.
 */
using System.IO;
using System.Xml;
using Xunit;

namespace Norrevik.Tests
{
    public class DocumentDeployerTests
    {
        /// <summary>
        /// Greet declares one output variable, who, and traces the global $greeting and $who joined
        /// by a single space.
        /// </summary>
        const string TraceWho = "<ActionDefinition name='Greet'><Variables><Variable name='who' output='true'/></Variables><Methods>"
            + "<Method name='Trace' class='CoreServices'><XPathParameter>concat($greeting, ' ', $who)</XPathParameter></Method></Methods></ActionDefinition>";
        /// <summary>
        /// Supplies the greeting global that TraceWho reads, so plain runs trace "Hello " followed
        /// by the who parameter.
        /// </summary>
        const string Globals = "<GlobalVariables><GlobalVariable name='greeting' value='Hello'/></GlobalVariables>";

        static XmlDocument Results(Deployer deployer, string name)
        {
            XmlDocument results = new XmlDocument();
            // Parsing starts at the first "<Results", so any text before the root element is
            // dropped; if "<Results" is absent, IndexOf gives -1 and Substring throws.
            results.LoadXml(deployer.Read(name).Substring(deployer.Read(name).IndexOf("<Results")));
            return results;
        }

        [Fact]
        public void NoArgumentsPrintsUsage()
        {
            using (Deployer deployer = new Deployer())
            {
                // With no arguments at all the program prints usage and exits with 1 rather than
                // 2.
                Assert.Equal(1, deployer.Run());
                Assert.Contains("Usage:", deployer.Output);
            }
        }

        [Fact]
        public void ListsRunsAndVariables()
        {
            using (Deployer deployer = new Deployer())
            {
                string scenario = deployer.Scenario(TraceWho, "<Run name='First'/><Run name='Second'/>", Globals);
                // Given only the scenario path, the program lists the run names instead of
                // executing anything.
                Assert.Equal(0, deployer.Run(scenario));
                Assert.Contains("First", deployer.Output);
                Assert.Contains("Second", deployer.Output);
                // -vars prints variables, and this covers both globals from the scenario and names
                // given as --name=value on the command line.
                Assert.Equal(0, deployer.Run(scenario, "-vars", "--extra=1"));
                Assert.Contains("greeting=Hello", deployer.Output);
                Assert.Contains("extra=1", deployer.Output);
            }
        }

        [Fact]
        public void RunsActionsLoopsConditionsAndImportLog()
        {
            using (Deployer deployer = new Deployer())
            {
                // Check traces only when its condition $n = 'one' holds, and tag 't' is expected
                // back as the Tag attribute of its ActionResult. The For path selects Item
                // elements of run Old in the imported log, and each Item is the context for
                // string(@n). The greeting global is evaluated as XPath against that log and
                // yields "Hi".
                string scenario = deployer.Scenario(TraceWho
                    + "<ActionDefinition name='Check'><Variables><Variable name='n'/></Variables><Methods>"
                    + "<Method name='Trace' class='CoreServices' condition=\"$n = 'one'\" tag='t'><LiteralParameter>matched</LiteralParameter></Method></Methods></ActionDefinition>",
                    "<Run name='Go'><Action name='Greet'><param name='who'>$who</param></Action>"
                    + "<For path='Run[@name=\"Old\"]/Item'><Action name='Check'><param name='n' useXpath='true'>string(@n)</param></Action></For></Run>",
                    "<GlobalVariables><GlobalVariable name='greeting' useXpath='true' value='string(/Results/Run[@name=\"Old\"]/@greeting)'/></GlobalVariables>");
                // Stands in for a previous results file; -importLog makes it the document that
                // XPath globals and For paths read.
                string log = deployer.Write("log.xml", "<Results><Run name='Old' greeting='Hi'><Item n='one'/><Item n='two'/></Run></Results>");

                // Arguments are, in order, scenario path, run name, output path, the imported log
                // and a command-line variable who=you.
                Assert.Equal(0, deployer.Run(scenario, "Go", Path.Combine(deployer.Folder, "out.xml"), "-importLog=" + log, "--who=you"));

                XmlDocument results = Results(deployer, "out.xml");
                // A param without useXpath is taken literally, so who is the text "$who" and not
                // the command-line value "you".
                Assert.Equal("$who", results.SelectSingleNode("/Results/Run/Greet/Input/@who").Value);
                // concat("Hi", " ", "$who") gives "Hi $who", with greeting taken from the log and
                // who from the literal param.
                Assert.Equal("Hi $who", results.SelectSingleNode("/Results/Run/Greet/ActionResult/DbxlResult/TraceResult").InnerText);
                // The first Item has n='one', so the condition holds and the tagged result carries
                // "matched".
                Assert.Equal("matched", results.SelectSingleNode("/Results/Run/Check[1]/ActionResult[@Tag='t']/DbxlResult/TraceResult").InnerText);
                // The second Item has n='two', so the method does not run and a
                // MethodConditionFalse marker is written instead.
                Assert.NotNull(results.SelectSingleNode("/Results/Run/Check[2]/ActionResult/MethodConditionFalse"));
                // Both actions' results nest under the single Run element named Go.
                Assert.Equal("Go", results.SelectSingleNode("/Results/Run[Greet and Check]/@name").Value);
            }
        }

        [Fact]
        public void ImportsClassesFromSourceAndNestedMethods()
        {
            using (Deployer deployer = new Deployer())
            {
                // Shout is compiled from this source at run time. Loud upper-cases the text of its
                // nested method's result and appends the suffix and times*scale, so "kept" with
                // "!", 2 and 0.1 gives "KEPT!0.2".
                deployer.Write("Shout.cs", "using System.Xml; using Norrevik.DocumentDeployer.Core;"
                    + "public class Shout { string _suffix; int _times; double _scale; public Shout(string suffix, int times, double scale) { _suffix = suffix; _times = times; _scale = scale; }"
                    + "public XmlNode Loud(IDeployerObjectModel model, XmlNode node) { XmlDocument d = new XmlDocument(); d.LoadXml(\"<Loud/>\");"
                    + "d.DocumentElement.InnerText = node.InnerText.ToUpper() + _suffix + _times * _scale; return d.DocumentElement; } }");
                // The imported file adds a global, fromLib, and both actions. Shout is marked
                // noOutput, so its result element is left out of the results.
                deployer.Write("lib.xml", "<ScenarioDefinition><GlobalVariables><GlobalVariable name='fromLib' value='lib'/></GlobalVariables><ActionDefinitions>"
                    + "<ActionDefinition name='Shout' noOutput='true'><Methods><Method name='Loud' class='Shout'><PluginParameter>"
                    + "<Method name='Trace' class='CoreServices'><XPathParameter>concat($fromLib, Environment('HOME'))</XPathParameter></Method>"
                    + "</PluginParameter></Method></Methods></ActionDefinition>"
                    + "<ActionDefinition name='Keep'><Methods><Method name='Loud' class='Shout'><PluginParameter>"
                    + "<Method name='Trace' class='CoreServices'><LiteralParameter>kept</LiteralParameter></Method>"
                    + "</PluginParameter></Method></Methods></ActionDefinition></ActionDefinitions></ScenarioDefinition>");
                // The import path comes from the libPath global, which is evaluated because of
                // useXpath. The ConstructorArgument Type attributes convert "!", "2" and "0.1" to
                // string, int and double for Shout's constructor.
                string scenario = deployer.Scenario("", "<Run name='Go'><Action name='Shout'/><Action name='Keep'/></Run>",
                    "<GlobalVariables><GlobalVariable name='libPath' value='%DIR%/lib.xml'/></GlobalVariables>"
                    + "<Classes><Class Alias='Shout' Name='Shout' Assembly='ShoutAssembly' Source='%DIR%/Shout.cs'>"
                    + "<ConstructorArgument Type='string' Value='!'/><ConstructorArgument Type='int' Value='2'/><ConstructorArgument Type='double' Value='0.1'/></Class></Classes>"
                    + "<Imports useXpath='true'><ImportActionDefinitions>$libPath</ImportActionDefinitions></Imports>");

                Assert.Equal(0, deployer.Run(scenario, "Go", Path.Combine(deployer.Folder, "out.xml")));

                XmlDocument results = Results(deployer, "out.xml");
                // noOutput='true' keeps Shout's element out of the results even though the action
                // ran.
                Assert.Null(results.SelectSingleNode("/Results/Run/Shout"));
                // 2 * 0.1 as a double formats as "0.2", which is appended after "KEPT!".
                Assert.Equal("KEPT!0.2", results.SelectSingleNode("/Results/Run/Keep/ActionResult/Loud").InnerText);
            }
        }

        /// <summary>
        /// The first case shows that parameter names are matched without regard to case, since who
        /// and WHO count as a duplicate. The other cases cover an undeclared name and a missing
        /// declared one, and each exits with 2 and prints the message.
        /// </summary>
        [Theory]
        [InlineData("<param name='who'>a</param><param name='WHO'>b</param>", "Action parameter WHO for action Greet is defined more than once.")]
        [InlineData("<param name='who'>a</param><param name='other'>b</param>", "Undefined action parameter other for action Greet.")]
        [InlineData("", "Action Greet does not specify an expected parameter who.")]
        public void ActionParameterMistakesFail(string parameters, string message)
        {
            using (Deployer deployer = new Deployer())
            {
                string scenario = deployer.Scenario(TraceWho, "<Run name='Go'><Action name='Greet'>" + parameters + "</Action></Run>", Globals);
                Assert.Equal(2, deployer.Run(scenario, "Go"));
                Assert.Contains(message, deployer.Output);
            }
        }

        [Fact]
        public void FailureStopsTheRunUnlessIgnoredAndResultsAreStillWritten()
        {
            using (Deployer deployer = new Deployer())
            {
                // FailExecution fails the action with the message "stop". The run order is Boom
                // ignored, Greet a, Boom not ignored, and then Greet b, which should never run.
                string scenario = deployer.Scenario(TraceWho
                    + "<ActionDefinition name='Boom'><Methods><Method name='FailExecution' class='CoreServices'><LiteralParameter>stop</LiteralParameter></Method></Methods></ActionDefinition>",
                    "<Run name='Go'><Action name='Boom' ignoreFailure='true'/><Action name='Greet'><param name='who'>a</param></Action>"
                    + "<Action name='Boom'/><Action name='Greet'><param name='who'>b</param></Action></Run>", Globals);

                // The run fails with exit code 2, yet out.xml is still written with the results
                // gathered up to the failure.
                Assert.Equal(2, deployer.Run(scenario, "Go", Path.Combine(deployer.Folder, "out.xml")));

                Assert.Contains("User-requested exception has occurred: stop.", deployer.Output);
                XmlDocument results = Results(deployer, "out.xml");
                // Only the first Greet ran; the unignored Boom stopped the run before the second.
                Assert.Equal(1, results.SelectNodes("/Results/Run/Greet").Count);
                // Naming a run that the scenario lacks also exits with 2 and reports the missing
                // run.
                Assert.Equal(2, deployer.Run(scenario, "Missing"));
                Assert.Contains("Failed to locate run Missing.", deployer.Output);
            }
        }
    }
}
