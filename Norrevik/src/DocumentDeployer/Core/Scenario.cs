/*
 * Loads an XML scenario definition, runs its named runs and records every action's outcome in one
 * shared results document. Construction reads the scenario file, optionally seeds the results with
 * Run elements from an earlier log, builds a variable resolver from built-in values, global
 * variables, imports and command-line arguments, and then creates the object model that plugin
 * methods receive. ExecuteRun walks a run's actions and For loops, and ExecuteAction binds
 * parameters to an action definition's variables before calling each of its methods through the
 * instantiator. The cancel flag on the object model is checked between run children and between
 * methods, and ExecuteRun clears it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Norrevik.DocumentDeployer.Xml;
using Norrevik.DocumentDeployer.Core;
using System.Xml.XPath;
using System.Text;

namespace Norrevik.DocumentDeployer.Core
{
    /// <summary>
    ///Scenario is responsible for loading a scenario definition and executing its actions.
    /// </summary>
    public class Scenario
    {
        /// <summary>
        /// Supplies the classes and methods that actions call, and receives the results document
        /// and resolver during initialization.
        /// </summary>
        private Instantiator _instantiator = null;
        /// <summary>
        /// Passed as the first argument to every invoked method. It also holds the logging, the
        /// cancel flag and the current XML context.
        /// </summary>
        private DeployerObjectModel _deployerObjectModel = null;
        private ScenarioDefinition _scenarioDefinition = null;
        /// <summary>
        /// Cache of resolved action definitions, keyed by the action name exactly as written in the
        /// run. The lookup that fills it ignores case, so "Deploy" and "deploy" get separate
        /// entries that point to the same definition.
        /// </summary>
        private Dictionary<string, ScenarioDefinitionActionDefinition> _actionDefinitionMap = null;
        /// <summary>
        /// Action definitions gathered from imported files, searched only when the main scenario
        /// has no match.
        /// </summary>
        private List<ScenarioDefinitionActionDefinition> _importedActionDefinitions = null;
        /// <summary>
        /// Added to the resolver after the global variables each time UpdateResolver runs.
        /// </summary>
        private Dictionary<string, string> _commandLineArguments = null;
        /// <summary>
        /// Global variables from the scenario and its imports. A later definition of the same name
        /// replaces the earlier value.
        /// </summary>
        private Dictionary<string, string> _globalVariables = null;
        private VariableResolver _variableResolver = null;
        /// <summary>
        /// One XmlDocument with a Results root, shared with the instantiator and handed back to
        /// callers of ExecuteRun.
        /// </summary>
        private XmlDocument _resultsDocument = null;

        /// <summary>
        /// Constructs an empty log and loads the scenario from the given path.
        /// </summary>
        public Scenario(Instantiator instantiator, string scenarioPath, 
                        Dictionary<string, string> commandLineArguments, string importLogPath)
        {
            XmlDocument importLogDocument = null;

            // A null or empty path means no import log, and the scenario starts with an empty
            // Results element.
            if (!string.IsNullOrEmpty(importLogPath))
            {
                importLogDocument = new XmlDocument();

                try
                {
                    importLogDocument.Load(importLogPath);
                }
                catch (Exception importEx)
                {
                    // Any load failure, whether a missing file or malformed XML, is rethrown as a
                    // DeployerCoreException that names the path.
                    throw new DeployerCoreException("Failed to load the specified import log as XML: {0}", importEx, importLogPath);
                }
            }

            InitializeScenario(instantiator, scenarioPath, commandLineArguments, importLogDocument);
        }

        /// <summary>
        /// Constructs an empty log and loads the scenario from the given path.
        /// </summary>
        public Scenario(Instantiator instantiator, string scenarioPath, 
                        Dictionary<string, string> commandLineArguments, XmlDocument importLogDocument)
        {
            InitializeScenario(instantiator, scenarioPath, commandLineArguments, importLogDocument);
        }

        /// <summary>
        /// Prepares this scenario for execution.
        /// </summary>
        public void InitializeScenario(Instantiator instantiator, string scenarioPath, 
                        Dictionary<string, string> commandLineArguments, XmlDocument importLogDocument)
        {
            _instantiator = instantiator;
            _commandLineArguments = commandLineArguments;
            _globalVariables = new Dictionary<string, string>();

            Logging logging = null;
            
            // With no logging section, logging runs at Normal level with no time stamps and no
            // destinations added here.
            if (instantiator.Configuration.Logging != null)
            {
                logging = new Logging(instantiator.Configuration.Logging.CurrentLevel, instantiator.Configuration.Logging.OutputTime);
                if (instantiator.Configuration.Logging.Destination != null)
                {
                    foreach (ConfigurationLoggingDestination loggingDestination in instantiator.Configuration.Logging.Destination)
                    {
                        // Destination names other than these two are skipped without error.
                        switch (loggingDestination.name)
                        {
                            case "ConsoleLoggingDestination":
                                logging.AddLoggingDestination(new ConsoleLoggingDestination());
                                break;
                            case "FileLoggingDestination":
                                logging.AddLoggingDestination(new FileLoggingDestination(loggingDestination.argument, false));
                                break;
                        }
                    }
                }
            }
            else
            {
                logging = new Logging(Logging.LoggingLevel.Normal, false);
            }

            logging.LogLine(string.Format("Loading scenario {0}...", scenarioPath));

            _actionDefinitionMap = new Dictionary<string, ScenarioDefinitionActionDefinition>();
            _importedActionDefinitions = new List<ScenarioDefinitionActionDefinition>();
            // Only the main file is read here. Imported files are read later by AddImports, once
            // the resolver exists, because their paths may be XPath expressions.
            _scenarioDefinition = LoadScenarioDefinition(scenarioPath);

            // The results document must exist before global variables are added, since
            // XPath-valued globals are evaluated against it, including any imported Run elements.
            InitializeResultsDocument(importLogDocument);
            _instantiator.ResultsDocument = _resultsDocument;

            // The resolver must be created before AddGlobalVariables and AddImports, because both
            // evaluate XPath through it.
            InitializeResolver();

            AddGlobalVariables(_scenarioDefinition);

            _instantiator.VariableResolver = _variableResolver;

            // User classes are registered before imports are read, and each imported file
            // registers its own classes in the same way.
            AddUserDefinedClasses(_scenarioDefinition);
            AddImports(_scenarioDefinition);

            // Re-adds all globals and then the command-line arguments, so for a shared name the
            // command-line value is the last one added.
            UpdateResolver();

            // Built last, after every variable source has been added to the resolver.
            _deployerObjectModel = new DeployerObjectModel(new DbxlServices(_variableResolver), this);
            _deployerObjectModel.Logging = logging;
            _deployerObjectModel.VariableResolver = _variableResolver;
        }


        private void UpdateResolver()
        {
            // Every call re-adds the full set of globals and arguments, not just the ones added
            // since the last call.
            foreach (KeyValuePair<string, string> globalVariable in _globalVariables)
            {
                _variableResolver.AddVariable(globalVariable.Key, globalVariable.Value);
            }

            foreach (KeyValuePair<string, string> commandLineArgument in _commandLineArguments)
            {
                _variableResolver.AddVariable(commandLineArgument.Key, commandLineArgument.Value);
            }
        }

        private void InitializeResolver()
        {
            _variableResolver = new VariableResolver();

            // Built-in variables come first, so globals and command-line arguments with the same
            // names are added after them.
            _variableResolver.AddVariable("DBXLRoot", _instantiator.Configuration.DbxlRoot);
            _variableResolver.AddVariable("DocumentDeployerPath", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            // Derived from the value above: with the assembly at C:\Tools\Deployer.dll,
            // DocumentDeployerPath is C:\Tools and ScenariosPath is C:\Tools\Scenarios.
            _variableResolver.AddVariable("ScenariosPath", Path.Combine((string)_variableResolver.ResolveVariable("DocumentDeployerPath"), "Scenarios"));
            // Starts as a copy of DBXLRoot's value; it is not linked to DBXLRoot afterwards.
            _variableResolver.AddVariable("DBXLUrl", _variableResolver.ResolveVariable("DBXLRoot"));
            _variableResolver.AddVariable("DocServiceTimeout", Constants.DefaultWebServiceTimeout);
            _variableResolver.AddVariable("EnumDBTimeout", Constants.DefaultWebServiceTimeout);
            _variableResolver.AddVariable("ResourceTimeout", Constants.DefaultWebServiceTimeout);
            _variableResolver.AddVariable("AdminTimeout", Constants.DefaultWebServiceTimeout);
            _variableResolver.AddVariable("Username", string.Empty);
            _variableResolver.AddVariable("Password", string.Empty);
        }

        private void AddUserDefinedClasses(ScenarioDefinition scenarioDefinition)
        {
            if (scenarioDefinition.Classes != null)
            {
                foreach (Class userDefinedClass in scenarioDefinition.Classes)
                {
                    _instantiator.AddClass(userDefinedClass);
                }
            }
        }

        private void AddImports(ScenarioDefinition scenarioDefinition)
        {
            if (scenarioDefinition.Imports != null)
            {
                // XPath is used only when useXpath is both present and true in the file.
                bool importsUsingXpath = scenarioDefinition.Imports.useXpathSpecified && scenarioDefinition.Imports.useXpath;

                foreach (string actionDefinition in scenarioDefinition.Imports.ImportActionDefinitions)
                {
                    // With XPath on, each entry is an expression evaluated against the results
                    // document, and its string result is used as the file path.
                    string actionDefinitionPath = importsUsingXpath ? 
                        _variableResolver.Evaluate(_resultsDocument, actionDefinition) : 
                        actionDefinition;

                    ScenarioDefinition importedDefinition = LoadScenarioDefinition(actionDefinitionPath);
                    AddGlobalVariables(importedDefinition);
                    AddUserDefinedClasses(importedDefinition);
                    // Recurses before adding this file's own action definitions, so definitions
                    // from deeper imports come earlier in the list and win the first-match lookup
                    // in ExecuteAction.
                    AddImports(importedDefinition);

                    if (importedDefinition.ActionDefinitions != null)
                    {
                        foreach (ScenarioDefinitionActionDefinition item in importedDefinition.ActionDefinitions)
                        {
                            _importedActionDefinitions.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always starts from an empty Results element. Only Run elements directly under Results in
        /// the import log are deep-copied into it, and anything else in that log is dropped.
        /// </summary>
        private void InitializeResultsDocument(XmlDocument importLogDocument)
        {
            _resultsDocument = new XmlDocument();
            _resultsDocument.LoadXml("<Results></Results>");

            //if we have an import log, import its results to ours..
            if (importLogDocument != null)
            {
                foreach (XmlNode runNode in importLogDocument.SelectNodes("/Results/Run"))
                {
                    // ImportNode is needed because a node from another XmlDocument cannot be
                    // appended directly.
                    _resultsDocument.DocumentElement.AppendChild(_resultsDocument.ImportNode(runNode, true));
                }
            }
        }

        private void AddGlobalVariables(ScenarioDefinition scenarioDefinition)
        {
            if (scenarioDefinition.GlobalVariables != null)
            {
                foreach (ScenarioDefinitionGlobalVariable globalVariable in scenarioDefinition.GlobalVariables)
                {
                    if (globalVariable.useXpathSpecified && globalVariable.useXpath)
                    {
                        // The XPath is evaluated against the results document, so globals can draw
                        // on imported Run results. Assigning through the indexer lets a later file
                        // overwrite an earlier global of the same name.
                        _globalVariables[globalVariable.name] = _variableResolver.Evaluate(_resultsDocument, globalVariable.value);
                    }
                    else
                    {
                        _globalVariables[globalVariable.name] = globalVariable.value;
                    }
                }
            }

            // Pushes the updated globals into the resolver at once, so a later XPath global or
            // import path can refer to them.
            UpdateResolver();
        }

        private static ScenarioDefinition LoadScenarioDefinition(string scenarioPath)
        {
            try
            {
                return Deserialize<ScenarioDefinition>(scenarioPath);
            }
            catch (FileNotFoundException e)
            {
                // Only a missing file gets this wrapper. Other failures, such as a missing folder
                // or XML that does not match the schema, propagate unchanged.
                throw new DeployerCoreException("Failed to load the scenario file from '{0}'", e, scenarioPath);
            }
        }
        
        /// <summary>
        /// Uses XmlSerializer for any type T. The file is opened read-only and closed when the
        /// using block ends, even if deserialization throws.
        /// </summary>
        public static T Deserialize<T>(string filePath)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));

            using (FileStream fs = File.OpenRead(filePath))
            {
                return (T)xs.Deserialize(fs);
            }
        }

        public void LogLine(string logLine, Logging.LoggingLevel loggingLevel)
        {
            _deployerObjectModel.LogLine(logLine, loggingLevel);
        }

        internal void ExecuteAction(Xml.Action action, XmlNode runResultNode)
        {
            // Without a For loop, XPath parameters are evaluated relative to the run's own result
            // node.
            ExecuteAction(action, runResultNode, runResultNode);
        }

        internal void ExecuteAction(Xml.Action action, XmlNode runResultNode, XmlNode xmlContext)
        {
            ScenarioDefinitionActionDefinition actionDefinition = null;

            // The object model gets the document that owns the run node and the current XPath
            // context, so called methods see the same state.
            _deployerObjectModel.ResultsDocument = runResultNode.OwnerDocument;
            _deployerObjectModel.XmlContext = xmlContext;

            _deployerObjectModel.LogLine(string.Format("Executing action {0}...", action.name), Logging.LoggingLevel.Normal);

            // The first call for an action name searches the main scenario and then the imported
            // definitions. Later calls with the same spelling use the cache.
            if (!_actionDefinitionMap.ContainsKey(action.name))
            {
                _deployerObjectModel.LogLine(string.Format("Loading scenario {0}...", action.name), Logging.LoggingLevel.Verbose);

                //load the scenario
                if (_scenarioDefinition.ActionDefinitions != null)
                {
                    foreach (ScenarioDefinitionActionDefinition actionDefinitionItem in _scenarioDefinition.ActionDefinitions)
                    {
                        // Names match ignoring case. The main scenario's definitions are searched
                        // before any imported ones, and the first match is used.
                        if (actionDefinitionItem.name.Equals(action.name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            actionDefinition = actionDefinitionItem;
                            break;
                        }
                    }
                }

                if (actionDefinition == null)
                {
                    foreach (ScenarioDefinitionActionDefinition actionDefinitionItem in _importedActionDefinitions)
                    {
                        if (actionDefinitionItem.name.Equals(action.name, StringComparison.InvariantCultureIgnoreCase))
                        {
                            actionDefinition = actionDefinitionItem;
                            break;
                        }
                    }
                }

                if (actionDefinition == null)
                {
                    throw new DeployerCoreException("Action definition is missing for action {0}.", action.name);
                }

                _actionDefinitionMap.Add(action.name, actionDefinition);
            }
            else
            {
                actionDefinition = _actionDefinitionMap[action.name];
            }


            Dictionary<string, ScenarioDefinitionActionDefinitionVariable> actionDefinitionVariables = new Dictionary<string, ScenarioDefinitionActionDefinitionVariable>();
            Dictionary<string, bool> actionParameters = new Dictionary<string, bool>();

            if (actionDefinition.Variables == null)
            {
                // Replacing nulls with empty arrays lets the loops below run without null checks.
                // The cached definition is changed in place.
                actionDefinition.Variables = new ScenarioDefinitionActionDefinitionVariable[0];
            }

            if (action.param == null)
            {
                action.param = new ActionParam[0];
            }

            //set all the variables defined in the scenario parameter list
            foreach (ScenarioDefinitionActionDefinitionVariable variable in actionDefinition.Variables)
            {
                // The definition objects are cached and reused, so each execution starts unmapped.
                variable.IsMapped = false;

                // Keys are lower-cased, so two definition variables whose names differ only by
                // case make Add throw an ArgumentException.
                actionDefinitionVariables.Add(variable.name.ToLower(System.Globalization.CultureInfo.InvariantCulture), variable);
            }

            string paramName;
            foreach (ActionParam param in action.param)
            {
                //check to see if we've already passed this argument...
                paramName = param.name.ToLower(System.Globalization.CultureInfo.InvariantCulture);

                // Parameter names are compared ignoring case, so "Path" and "path" on the same
                // action count as a duplicate.
                if (actionParameters.ContainsKey(paramName))
                {
                    throw new DeployerCoreException("Action parameter {0} for action {1} is defined more than once.", param.name, action.name);
                }
                else
                {
                    actionParameters.Add(paramName, true);
                }

                if (!actionDefinitionVariables.ContainsKey(paramName))
                {
                    throw new DeployerCoreException("Undefined action parameter {0} for action {1}.", param.name, action.name);
                }
                else
                {
                    actionDefinitionVariables[paramName].IsMapped = true;

                    //handle xpath for modify action results
                    if (param.useXpathSpecified && param.useXpath)
                    {
                        // The XPath is evaluated against xmlContext, which is the current For
                        // node, not the results root. The value is stored on the shared definition
                        // variable and is replaced on the next execution.
                        actionDefinitionVariables[paramName].Value = _variableResolver.Evaluate(xmlContext, param.Value);
                    }
                    else
                    {
                        actionDefinitionVariables[paramName].Value = param.Value;
                    }
                }
            }

            XmlElement actionResultNode = null;

            if (!actionDefinition.noOutput)
            {
                // CreateElement takes the action name as the element name, so the name must be a
                // valid XML name when output is enabled.
                actionResultNode = runResultNode.OwnerDocument.CreateElement(action.name);
                runResultNode.AppendChild(actionResultNode);
            }

            // Each definition variable must be bound by a parameter. By this point the action
            // element has already been appended to the run.
            foreach (ScenarioDefinitionActionDefinitionVariable variable in actionDefinitionVariables.Values)
            {
                if (!variable.IsMapped)
                {
                    throw new DeployerCoreException("Action {0} does not specify an expected parameter {1}.", action.name, variable.name);
                }

                // Variables marked as output are written as an Input element. For example,
                // variable "Target" with value "Docs" becomes <Input Target="Docs"/>.
                if (variable.output && !actionDefinition.noOutput)
                {
                    XmlElement inputElement = runResultNode.OwnerDocument.CreateElement("Input");
                    XmlAttribute inputAttribute = runResultNode.OwnerDocument.CreateAttribute(variable.name);
                    inputAttribute.Value = variable.Value;
                    inputElement.Attributes.Append(inputAttribute);
                    actionResultNode.AppendChild(inputElement);
                }

                // Every parameter value becomes a resolver variable, so method conditions and
                // XPath parameters can refer to it by name.
                _variableResolver.AddVariable(variable.name, variable.Value);
            }


            foreach (Method method in actionDefinition.Methods)
            {
                // Cancelling stops before the next method without throwing, and the results
                // recorded so far stay in the document.
                if (_deployerObjectModel.CancelCurrentOperation)
                {
                    return;
                }

                _deployerObjectModel.LogLine(string.Format("Executing method {0}...", method.name), Logging.LoggingLevel.Detailed);
                XmlNode methodResult = ExecuteMethod(method);

                if (!actionDefinition.noOutput)
                {
                    XmlElement actionResult = runResultNode.OwnerDocument.CreateElement("ActionResult");
                    actionResultNode.AppendChild(actionResult);

                    if (!string.IsNullOrEmpty(method.tag))
                    {
                        XmlAttribute tagAttribute = runResultNode.OwnerDocument.CreateAttribute("Tag");
                        tagAttribute.InnerText = method.tag;
                        actionResult.Attributes.Append(tagAttribute);
                    }

                    // The method's result is re-parsed as markup inside the ActionResult, which
                    // keeps it in the results document's own node tree.
                    actionResult.InnerXml = methodResult.OuterXml;
                }
            }
        }

        internal XmlNode ExecuteMethod(string className, string methodName, params object[] arguments)
        {
            // Prepends the object model to the caller's arguments. For example, ExecuteMethod("C",
            // "M", a, b) invokes M with [model, a, b].
            object[] methodArguments = new object[arguments.Length + 1];

            int i = 0;
            methodArguments[i++] = _deployerObjectModel;

            foreach (object argument in arguments)
            {
                methodArguments[i++] = argument;
            }

            //execute the method
            object methodResult = _instantiator.ExecuteMethod(className, methodName, methodArguments);

            // Any result that is not an XmlNode, including null, is rejected, because callers
            // store or pass on the node.
            if (methodResult == null || !(methodResult is XmlNode))
            {
                throw new DeployerCoreException("Method {0} did not return a valid XmlNode.", methodName);
            }

            return (XmlNode)methodResult;
        }

        private XmlNode ExecuteMethod(Method method)
        {
            //are we conditional?
            if (!string.IsNullOrEmpty(method.condition))
            {
                // The condition is evaluated against the whole results document, not the For
                // context. Only the exact strings "true" or "1" pass, so "True" or "yes" skip the
                // method.
                string cond = _variableResolver.Evaluate(_resultsDocument, method.condition);

                if (!cond.Equals("true") && !cond.Equals("1"))
                {
                    // A skipped method still returns a node, which ExecuteAction records as an
                    // ActionResult, or which becomes the argument value when the method is a
                    // nested plugin parameter.
                    XmlNode result = _resultsDocument.CreateElement("MethodConditionFalse");
                    result.InnerText = method.condition;
                    return result;
                }
            }

            if (method.ItemsElementName == null)
            {
                method.ItemsElementName = new global::Norrevik.DocumentDeployer.Xml.ItemsChoiceType[0];
            }

            // ItemsElementName[i] says how to read Items[i]. The array has one extra slot, because
            // the object model always comes first.
            object[] arguments = new object[method.ItemsElementName.Length + 1];

            int argc = 0;
            arguments[argc++] = _deployerObjectModel;

            int iterIndex = 0;
            foreach (ItemsChoiceType itemsElementName in method.ItemsElementName)
            {
                switch (itemsElementName)
                {
                    case ItemsChoiceType.LiteralParameter:
                        string literalParameter = (string)method.Items[iterIndex];
                        arguments[argc++] = literalParameter;
                        break;
                    case ItemsChoiceType.PluginParameter:
                        PluginParameter pluginParameter = (PluginParameter)method.Items[iterIndex];
                        // The nested method runs inside its own pushed execution context. Its
                        // XmlNode result becomes this argument.
                        _deployerObjectModel.VariableResolver.PushExecutionContext();
                        arguments[argc++] = ExecuteMethod(pluginParameter.Method);
                        _deployerObjectModel.VariableResolver.PopExecutionContext();
                        break;
                    case ItemsChoiceType.XPathParameter:
                        string xpathParameter = (string)method.Items[iterIndex];
                        // Evaluated against the results document as a whole. The object model's
                        // resolver is the same instance as _variableResolver.
                        arguments[argc++] = _deployerObjectModel.VariableResolver.Evaluate(_resultsDocument, xpathParameter);

                        break;
                    default:
                        // Unknown kinds pass null, so later arguments keep their positions.
                        arguments[argc++] = null;
                        break;
                }

                iterIndex++;
            }

            //execute the method
            object methodResult = _instantiator.ExecuteMethod(method.@class, method.name, arguments);

            if (methodResult == null || !(methodResult is XmlNode))
            {
                throw new DeployerCoreException("Method {0} did not return a valid XmlNode.", method.name);
            }

            return (XmlNode)methodResult;
        }

        public Logging Logging
        {
            get { return _deployerObjectModel.Logging; }
        }

        public void ExecuteRun(string runName, ref XmlDocument runDocument)
        {
            ScenarioDefinitionRun definitionRun = null;
            // The caller receives the shared results document itself, which holds any imported
            // runs and every run executed so far.
            runDocument = _resultsDocument;
            // Clears a cancel left over from a previous run, so each run starts able to execute.
            _deployerObjectModel.CancelCurrentOperation = false;

            if (_scenarioDefinition.Runs != null)
            {
                foreach (ScenarioDefinitionRun definitionRunItem in _scenarioDefinition.Runs)
                {
                    // The loop stops at the first match, so only runs listed before the match are
                    // checked for a missing name.
                    if (string.IsNullOrEmpty(definitionRunItem.name))
                    {
                        throw new DeployerCoreException("A run exists with no name set.");
                    }
                    else if (definitionRunItem.name.Equals(runName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        definitionRun = definitionRunItem;
                        break;
                    }
                }
            }

            if (definitionRun == null)
            {
                throw new DeployerCoreException("Failed to locate run {0}.", runName);
            }

            // Each call appends a new Run element, so running the same name twice gives two Run
            // elements, and actions write to the newest.
            XmlNode runNode = runDocument.CreateElement("Run");
            XmlAttribute attribute = runDocument.CreateAttribute("name");
            attribute.Value = definitionRun.name;
            runNode.Attributes.Append(attribute);
            runDocument.DocumentElement.AppendChild(runNode);

            if (definitionRun.Items == null)
            {
                definitionRun.Items = new object[0];
            }

            // Top-level For paths are evaluated relative to the Results root, which includes
            // imported and earlier Run elements.
            ExecuteRunChildren(runDocument, definitionRun.Items, runDocument.DocumentElement);
        }

        private void ExecuteRunChildren(XmlDocument runDocument, Object[] runChildren, XmlNode contextNode)
        {
            foreach (Object child in runChildren)
            {
                if (_deployerObjectModel.CancelCurrentOperation)
                {
                    return;
                }

                // Children are either actions or For loops. A For with no children, or any other
                // child type, is skipped.
                Xml.Action action = child as Xml.Action;

                if (action != null)
                {
                    TryRunAction(runDocument, action, contextNode);
                    continue;
                }

                Xml.For @for = child as Xml.For;

                if (@for != null && @for.Items != null)
                {
                    // The For path is evaluated relative to the current context, so nested loops
                    // select within the node picked by the enclosing loop. The children run once
                    // per matching node, in document order.
                    foreach (XmlNode forContextNode in contextNode.SelectNodes(@for.path))
                    {
                        ExecuteRunChildren(runDocument, @for.Items, forContextNode);
                    }

                    continue;
                }
            }
        }

        private void TryRunAction(XmlDocument runDocument, Xml.Action actionItem, XmlNode contextNode)
        {
            try
            {
                // Results go to the run that was just created, which is the last Run under
                // Results, after any imported ones. Only the xpath context follows the For loop.
                ExecuteAction(actionItem, runDocument.SelectSingleNode("/Results/Run[last()]"), contextNode);
            }
            catch (DeployerCoreException exception)
            {
                // Only a DeployerCoreException can be ignored, and only when ignoreFailure is
                // present and true. Other exception types always propagate.
                if (actionItem.ignoreFailureSpecified && actionItem.ignoreFailure)
                {
                    this.LogLine(string.Format("Action {0} failed but execution continued, exception: {1}.", actionItem.name, exception.Message), 
                        Logging.LoggingLevel.Warning);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns run names in definition order. A run without a name contributes a null entry.
        /// </summary>
        public List<string> GetRuns()
        {
            List<string> runs = new List<string>();

            if (_scenarioDefinition.Runs != null)
            {
                foreach (ScenarioDefinitionRun run in _scenarioDefinition.Runs)
                {
                    runs.Add(run.name);
                }
            }

            return runs;
        }

        public void ListRuns()
        {
            foreach (string run in GetRuns())
            {
                LogLine(run, Logging.LoggingLevel.Normal);
            }
        }

        public Dictionary<string, object> GetVariables()
        {
            return _variableResolver.GetVariables();
        }

        public void ListVariables()
        {
            StringBuilder variables = new StringBuilder();
            // The leading blank line makes the variable list start on its own log line.
            variables.AppendLine();

            _variableResolver.ListVariables(variables);

            LogLine(variables.ToString(), Logging.LoggingLevel.Normal);
        }

        /// <summary>
        /// The flag is checked only between run children and between methods, so a method already
        /// running finishes first. The next ExecuteRun clears it.
        /// </summary>
        public void CancelCurrentOperation()
        {
            _deployerObjectModel.CancelCurrentOperation = true;
        }
    }
}
