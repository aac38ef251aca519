/*
 * Turns class definitions from an XML configuration into live objects and calls methods on them by
 * name. The constructor deserializes a Configuration; later, ExecuteMethod asks CreateObject for
 * the instance behind an alias. CreateObject finds the alias in the configuration or in classes
 * added through AddClass, gets the assembly by compiling source, using this assembly or loading it
 * by name, builds constructor arguments from typed text values, and caches the instance per alias.
 * ResultsDocument and VariableResolver must be assigned before any definition with an xpath or
 * special argument is instantiated, because those arguments are resolved through them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Norrevik.DocumentDeployer.Xml;

namespace Norrevik.DocumentDeployer.Core {
    /// <summary>
    /// Builds and reuses objects described by the configuration, one instance per alias, and
    /// invokes their methods by reflection.
    /// </summary>
    public class Instantiator {
        private Configuration _configuration;
        /// <summary>
        /// Definitions registered through AddClass; searched only after every configuration class.
        /// </summary>
        private List<Class> _additionalClasses;
        private VariableResolver _variableResolver;
        private XmlDocument _resultsDocument;
        /// <summary>
        /// Assemblies keyed by their configured name; consulted before calling Assembly.Load.
        /// </summary>
        private Dictionary<string, Assembly> _loadedAssemblies;
        /// <summary>
        /// Instances keyed by the alias string as passed to CreateObject; once stored, the same
        /// object serves every later call with that alias.
        /// </summary>
        private Hashtable _objects;

        /// <summary>
        /// Write-only; must be set before an xpath constructor argument is resolved, since
        /// ResolveXPathValue evaluates against this document.
        /// </summary>
        public XmlDocument ResultsDocument {
            set {
                _resultsDocument = value;
            }
        }

        /// <summary>
        /// Write-only; both special and xpath arguments call into it, so with it unassigned those
        /// calls throw a NullReferenceException.
        /// </summary>
        internal VariableResolver VariableResolver {
            set {
                _variableResolver = value;
            }
        }

        /// <summary>
        /// Because these are searched second, a configuration class with the same alias, compared
        /// case-insensitively, takes precedence.
        /// </summary>
        public void AddClass(Class classDefinition) {
            _additionalClasses.Add(classDefinition);
        }

        public Configuration Configuration
        {
            get
            {
                return _configuration;
            }
        }

        /// <summary>
        /// Compiles C# source text into an assembly.
        /// </summary>
        /// <param name="assemblyName">the output assembly name.</param>
        /// <param name="source">the C# source.</param>
        /// <returns>the compiled Assembly.</returns>
        private static Assembly CompileAssembly(string assemblyName, string source) {
            // The assembly is built in memory as a library, not an executable, and may refer only
            // to DeployerCore.dll and System.Xml.dll besides the default core library.
            CodeDomProvider compiler = CodeDomProvider.CreateProvider("CSharp");
            CompilerParameters parameters = new CompilerParameters();
            parameters.GenerateExecutable = false;
            parameters.OutputAssembly = assemblyName;
            parameters.GenerateInMemory = true;
            // Since warnings count as errors, a source file that only produces warnings is also
            // rejected.
            parameters.TreatWarningsAsErrors = true;
            parameters.ReferencedAssemblies.Add("DeployerCore.dll");
            parameters.ReferencedAssemblies.Add("System.Xml.dll");
            CompilerResults result = compiler.CompileAssemblyFromSource(parameters, source);
            // Any entry fails the build, but only the first message is reported; two errors yield
            // one exception carrying the first one's text.
            if (result.Errors.Count > 0)
            {
                throw new DeployerCoreException(result.Errors[0].ErrorText);
            }

            return result.CompiledAssembly;
        }

        private object ResolveSpecialValue(string argumentValue) {
            // DBXLRoot is the only special value; it is read from the variable resolver under that
            // same name, and any other text throws ErrorUnknownSpecialValue.
            switch (argumentValue) {
                case Constants.SpecialValueDBXLRoot:
                    return _variableResolver.ResolveVariable(Constants.SpecialValueDBXLRoot);
                default :
                    throw new DeployerCoreException(Constants.ErrorUnknownSpecialValue, argumentValue);
            }
        }

        private object ResolveXPathValue(string argumentValue) {
            // Evaluates the argument text as an expression over the current results document;
            // whatever the resolver returns is passed to the constructor as is.
            return _variableResolver.Evaluate(_resultsDocument, argumentValue);
        }

        /// <summary>
        /// Returns the cached instance for the alias or builds one; each failure along the way is
        /// raised as a DeployerCoreException naming what was missing.
        /// </summary>
        private object CreateObject(string classNameAlias) {
            if (_objects.ContainsKey(classNameAlias)) {
                return _objects[classNameAlias];
            }

            // Find class.
            Class classObject = null;
            // The first alias match wins, ignoring case by the current culture, so Helper and
            // HELPER find the same definition.
            foreach(Class c in _configuration.Class) {
                if (c.Alias.Equals(classNameAlias, StringComparison.CurrentCultureIgnoreCase)) {
                    classObject = c;
                    break;
                }
            }

            // Could not find the class in document deployer
            // config so check the pre-scenario additional classes
            if (classObject == null)
            {
                foreach (Class c in _additionalClasses)
                {
                    if (c.Alias.Equals(classNameAlias, StringComparison.CurrentCultureIgnoreCase))
                    {
                        classObject = c;
                        break;
                    }

                }
            }

            // Could not find class definition.
            if (classObject == null) {
                throw new DeployerCoreException(Constants.ErrorNoClass, classNameAlias);
            }

            // Find assembly.
            Assembly classAssembly;
            // Assembly source in priority order: a Source file is compiled under the Assembly
            // name; otherwise an empty Assembly name means this assembly; otherwise the cache;
            // otherwise a load by name.
            if (!string.IsNullOrEmpty(classObject.Source)) {
                // Load the file.
                string source = null;
                try {
                    // A missing or unreadable file is rethrown with the file path; other I/O
                    // errors pass through unchanged.
                    source = File.ReadAllText(classObject.Source);
                }
                catch (FileNotFoundException fnf) {
                    throw new DeployerCoreException(Constants.ErrorFileLoadFailed, fnf, classObject.Source);
                }
                catch (UnauthorizedAccessException ua) {
                    throw new DeployerCoreException(Constants.ErrorFileLoadFailed, ua, classObject.Source);
                }
                // Compile it.
                classAssembly = CompileAssembly(classObject.Assembly, source);
            }
            // Check for the special Assembly attribute.
            else if (classObject.Assembly.Length == 0) {
                // Use the executing assembly.
                classAssembly = Assembly.GetExecutingAssembly();
            }
            // Check to see if the assembly is loaded.
            else if (_loadedAssemblies.ContainsKey(classObject.Assembly)) {
                classAssembly = _loadedAssemblies[classObject.Assembly];
            }
            // If not, load it.
            else {
                try
                {
                    classAssembly = Assembly.Load(classObject.Assembly);
                }
                catch (FileLoadException ioe) {
                    throw new DeployerCoreException(Constants.ErrorAssemblyLoadFailed, ioe, classObject.Assembly);
                }
                catch (ArgumentNullException ane) {
                    throw new DeployerCoreException(Constants.ErrorAssemblyLoadFailed, ane, classObject.Assembly);
                }
                catch (BadImageFormatException bimfe) {
                    throw new DeployerCoreException(Constants.ErrorAssemblyLoadFailed, bimfe, classObject.Assembly);
                }
            } 
            // Find type.
            Type classType = classAssembly.GetType(classObject.Name, false, true);
            // GetType is asked not to throw and to ignore case, so a miss comes back null and is
            // reported here with the configured name.
            if (classType == null) {
                throw new DeployerCoreException(Constants.ErrorTypeLoadFailed, classObject.Name);
            }

            // Populate objects for constructor.
            // Did they give us any?
            if (classObject.ConstructorArgument == null) {
                // Written back into the definition, so the loop below has an empty array and the
                // parameterless constructor is chosen.
                classObject.ConstructorArgument = new ClassConstructorArgument[0];
            }
            // Allocate arguments array.
            int i = 0;
            // i advances only when an argument is stored, keeping the array in the order the
            // arguments are declared.
            object[] argumentsArray = new object[classObject.ConstructorArgument.Length];

            // Populate it.
            foreach (ClassConstructorArgument cca in classObject.ConstructorArgument) {
                // Determine the type.
                try {
                    // Values are parsed by keyword: type int with value 42 stores a boxed 42,
                    // while value abc throws FormatException and 99999999999 throws
                    // OverflowException, each rewrapped with the offending value.
                    switch (cca.Type) {
                        case Constants.BaseTypeString:
                            argumentsArray[i++] = cca.Value;
                            break;
                        case Constants.BaseTypeBool:
                        case Constants.BaseTypeBoolean:
                            argumentsArray[i++] = Boolean.Parse(cca.Value);
                            break;
                        case Constants.BaseTypeInt:
                        case Constants.BaseTypeInteger:
                            argumentsArray[i++] = Int32.Parse(cca.Value);
                            break;
                        case Constants.BaseTypeDouble:
                            argumentsArray[i++] = Double.Parse(cca.Value);
                            break;
                        case Constants.TypeSpecial:
                            argumentsArray[i++] = ResolveSpecialValue(cca.Value);
                            break;
                        case Constants.TypeXPath:
                            argumentsArray[i++] = ResolveXPathValue(cca.Value);
                            break;
                        default :
                            throw new DeployerCoreException(Constants.ErrorUnknownBaseType, cca.Type);
                    }
                }
                catch (ArgumentNullException ane) {
                    // ArgumentNullException derives from ArgumentException, so it must be caught
                    // first; a null value for a bool, int or double argument lands here.
                    throw new DeployerCoreException(Constants.ErrorInvalidBaseType, ane, cca.Value);
                }
                catch (FormatException fe) {
                    throw new DeployerCoreException(Constants.ErrorInvalidBaseType, fe, cca.Value);
                }
                catch (OverflowException oe) {
                    throw new DeployerCoreException(Constants.ErrorInvalidBaseType, oe, cca.Value);
                }
                catch (ArgumentException ae) {
                    throw new DeployerCoreException(Constants.ErrorInvalidBaseType, ae, cca.Value);
                }
            }
            // The default binder picks the constructor whose parameters fit the number and runtime
            // types of the built arguments.
            Object obj = classType.InvokeMember(string.Empty, BindingFlags.CreateInstance, null, null, argumentsArray);

            _objects[classNameAlias] = obj;
            
            return obj;
        }

        /// <summary>
        /// Builds or reuses the instance for the alias, then calls the named method with the given
        /// arguments and returns its result, boxed for value types.
        /// </summary>
        public object ExecuteMethod(string classNameAlias, string methodName, object[] arguments) {
            Object obj = CreateObject(classNameAlias);
            Type t = obj.GetType();
            try {
                return t.InvokeMember(methodName, BindingFlags.InvokeMethod, null, obj, arguments);
            }
            catch (MissingMemberException mme) {
                // MissingMethodException derives from MissingMemberException, so a name or
                // signature that matches no method is reported with the method name.
                throw new DeployerCoreException(Constants.ErrorMethodNotFound, mme, methodName);
            }
            catch (TargetInvocationException tie) {
                // A DeployerCoreException thrown inside the method is raised unwrapped; any other
                // failure keeps its reflection wrapper.
                if (tie.InnerException is DeployerCoreException) {
                    throw tie.InnerException;
                }
                else {
                    throw;
                }
            }
        }

        /// <summary>
        /// Resolves the configuration file, prepares the empty caches and loads the configuration,
        /// which CreateObject then relies on.
        /// </summary>
        public Instantiator(string documentDeployerConfigPath) {
            string configurationPath = documentDeployerConfigPath;
            if (!File.Exists(configurationPath)) {
                // A path that does not exist as given is retried relative to the directory holding
                // the executing assembly.
                configurationPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), configurationPath);
            }
            _loadedAssemblies = new Dictionary<string, Assembly>();
            _objects = new Hashtable();
            _additionalClasses = new List<Class>();
            try {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Configuration));
                using (FileStream fileStream = File.OpenRead(configurationPath)) {
                    _configuration = (Configuration) xmlSerializer.Deserialize(fileStream);
                }
            }
            catch (FileNotFoundException fnfe) {
                // Only a missing file is rewrapped; a file that fails to deserialize surfaces as
                // the serializer's own exception.
                throw new DeployerCoreException(Constants.ErrorConfigFileMissing, fnfe);
            }
        }
    }
}
