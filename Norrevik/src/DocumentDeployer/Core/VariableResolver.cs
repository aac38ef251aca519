/*
 * Supplies variables and an Environment() function to XPath expressions by serving as their
 * XsltContext. Variables live in a stack of scopes, and lookups run from the newest scope to the
 * oldest, so inner values shadow outer ones. A `$name` reference becomes a Variable object that
 * calls back into ResolveVariable only when the expression is evaluated, so an undefined name
 * fails at evaluation time rather than at compile time. Evaluate and EvaluateRaw compile each
 * expression with this object as its context, so both of these features work.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Norrevik.DocumentDeployer.Core;

namespace Norrevik.DocumentDeployer.Core
{
    public class VariableResolver : XsltContext
    {
        /// <summary>
        /// Enumerating a Stack yields the top first, which gives the newest-to-oldest lookup order.
        /// The bottom scope is pushed by the constructor.
        /// </summary>
        private Stack<Dictionary<string, Object>> _contextStack;
        EnvironmentFunction _environment;

        public VariableResolver()
            : base()
        {
            _contextStack = new Stack<Dictionary<string, object>>();
            _environment = new EnvironmentFunction();
            // The base scope exists from the start, so Peek in AddVariable always finds a scope.
            PushExecutionContext();
        }

        #region internal methods

        /// <summary>
        /// Returns the value from the newest scope that defines the name. With x=1 in the base
        /// scope and x=2 in a pushed scope, the result is 2, and it is 1 again after
        /// PopExecutionContext.
        /// </summary>
        internal Object ResolveVariable(string variableName)
        {
            foreach (Dictionary<string, Object> context in _contextStack)
            {
                if (context.ContainsKey(variableName))
                    return context[variableName];
            }
            throw new DeployerCoreException("Failed to resolve an undefined variable '{0}'.", variableName);
        }

        #endregion

        #region public methods

        /// <summary>
        /// Writes only into the newest scope, overwriting a name already there. An outer scope's
        /// value with the same name is kept and becomes visible again after a pop.
        /// </summary>
        public void AddVariable(string variableName, Object value)
        {
            _contextStack.Peek()[variableName] = value;
        }

        internal void PushExecutionContext()
        {
            _contextStack.Push(new Dictionary<string, object>());
        }

        internal void PopExecutionContext()
        {
            // The base scope can never be popped, so lookups and AddVariable always have at least
            // one scope.
            if (_contextStack.Count < 2)
                throw new ArgumentOutOfRangeException();
            _contextStack.Pop();
        }

        /// <summary>
        /// Turns an XPath result into text. Strings pass through, numbers use their default
        /// ToString, booleans become "true" or "false", and a node-set gives its first node's
        /// value. count(//a) with three matches gives 3.0, which prints as "3". An empty node-set
        /// or any other type throws.
        /// </summary>
        private static string ConvertEvaluateResult(object value, string xpathExpression)
        {
            string s = value as string;

            if (s != null)
                return s;

            double? d = value as double?;

            if (d != null)
                return d.Value.ToString();

            int? i = value as int?;

            if (i != null)
                return i.Value.ToString();

            bool? b = value as bool?;

            if (b != null)
            {
                if (!b.Value)
                    return "false";
                else
                    return "true";
            }

            XPathNodeIterator ip = value as XPathNodeIterator;

            if (ip != null)
            {
                if (ip.MoveNext())
                    return ip.Current.Value;
            }

            throw new DeployerCoreException("Could not evaluate the following xpath: {0}.", xpathExpression);
        }

        public string Evaluate(XmlNode contextNode, string xpath)
        {
            return ConvertEvaluateResult(EvaluateRaw(contextNode, xpath), xpath);
        }

        /// <summary>
        /// SetContext(this) routes `$name` references and Environment() through this resolver. The
        /// expression is compiled again on every call.
        /// </summary>
        internal object EvaluateRaw(XmlNode contextNode, string xpath)
        {
            XPathNavigator navigator = contextNode.CreateNavigator();
            XPathExpression expression = navigator.Compile(xpath);
            expression.SetContext(this);
            return navigator.Evaluate(expression);
        }

        /// <summary>
        /// Gives the same raw result as EvaluateRaw, starting from a whole document and returning
        /// the value through an out parameter.
        /// </summary>
        internal void Evaluate(XmlDocument contextDocument, string xpath, out object value)
        {
            XPathNavigator navigator = contextDocument.CreateNavigator();
            XPathExpression expression = navigator.Compile(xpath);
            expression.SetContext(this);
            value = navigator.Evaluate(expression);
        }

        #endregion

        public override int CompareDocument(string baseUri, string nextbaseUri)
        {
            throw new NotImplementedException();
        }

        public override bool PreserveWhitespace(XPathNavigator node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only the unprefixed name Environment resolves. Any other function handed here throws
        /// ArgumentException.
        /// </summary>
        public override IXsltContextFunction ResolveFunction(string prefix, string name, XPathResultType[] ArgTypes)
        {
            if (prefix == string.Empty && name == "Environment")
                return _environment;
            throw new ArgumentException();
        }

        /// <summary>
        /// Accepts any name and ignores the prefix, so `$p:x` and `$x` read the same variable, and
        /// existence is checked only at evaluation.
        /// </summary>
        public override IXsltContextVariable ResolveVariable(string prefix, string name)
        {
            return new Variable(name);
        }

        public override bool Whitespace
        {
            get { return true; }
        }

        /// <summary>
        /// Appends one name=value line per variable, scope by scope from the newest, indenting each
        /// older scope by one more space. A shadowed name appears once for every scope that holds
        /// it.
        /// </summary>
        internal void ListVariables(System.Text.StringBuilder variableList)
        {
            string indentation = string.Empty;

            foreach (Dictionary<string, object> context in _contextStack)
            {
                foreach (KeyValuePair<string, object> pair in context)
                {
                    variableList.AppendFormat("{0}{1}={2}{3}", indentation, pair.Key, pair.Value, Environment.NewLine);
                }
                indentation += " ";
            }
        }

        /// <summary>
        /// Returns a new dictionary, so adding or removing keys in it leaves the scopes unchanged.
        /// </summary>
        internal Dictionary<string, object> GetVariables()
        {
            Dictionary<string, object> combinedVariables = new Dictionary<string, object>();

            // The newest scope is read first and keeps its values, so inner scopes shadow outer
            // ones with the same name, as in ResolveVariable.
            foreach (Dictionary<string, object> context in _contextStack)
            {
                foreach (KeyValuePair<string, object> pair in context)
                {
                    if (!combinedVariables.ContainsKey(pair.Key))
                        combinedVariables[pair.Key] = pair.Value;
                }
            }

            return combinedVariables;
        }

        /// <summary>
        /// Holds only a name, so each evaluation reads the value the scopes hold at that moment.
        /// </summary>
        internal class Variable : IXsltContextVariable
        {
            string _variableName;
            
            public Variable(string variableName)
            {
                _variableName = variableName;
            }

            // Gets the value of the variable.
            public Object Evaluate(XsltContext xsltContext)
            {
                // The context must be a VariableResolver, or the cast throws InvalidCastException,
                // and an undefined name throws DeployerCoreException.
                return ((VariableResolver)xsltContext).ResolveVariable(_variableName);
            }
        
            // Determines whether the variable is a local variable.
            public bool IsLocal
            {
                get { throw new NotImplementedException(); }
            }
        
            // Determines whether the variable is an XSLT parameter.
            public bool IsParam
            {
                get { throw new NotImplementedException(); }
            }
        
            // Gets the type of the variable.
            public XPathResultType VariableType
            {
                get { throw new NotImplementedException(); }
            }
        }
    }

    /// <summary>
    /// Implements Environment(name) with exactly one string argument. It returns the process
    /// environment variable's value, or an empty string when it is unset, so Environment('X') = ''
    /// tests for absence.
    /// </summary>
    internal class EnvironmentFunction : IXsltContextFunction
    {
        public XPathResultType[] ArgTypes
        {
            get { return new XPathResultType[] { XPathResultType.String }; }
        }

        public Object Invoke(XsltContext xsltContext, Object[] args, XPathNavigator docContext)
        {
            string result = Environment.GetEnvironmentVariable((string)args[0]);
            if (result != null)
                return result;

            return string.Empty;
        }

        public int Maxargs
        {
            get { return 1; }
        }

        public int Minargs
        {
            get { return 1; }
        }

        public XPathResultType ReturnType
        {
            get { return XPathResultType.String; }
        }
    }
}
