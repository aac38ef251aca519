/*
 * Runs the deployer from the command line. It strips flags and dynamic arguments out of the
 * argument list and treats what is left as a scenario file, an optional run name and an optional
 * results path. It then either executes the named run or lists the scenario's runs or variables.
 * Errors are printed to the console and mapped to exit codes, and the finally block saves any
 * results XML.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Norrevik.DocumentDeployer.Core;

namespace Norrevik.DocumentDeployer
{
    class DocumentDeployer
    {
        public static int Main(string[] args)
        {
            XmlDocument results = null;
            string resultsFile = null;

            try
            {
                // A mutable copy lets recognized options be removed so that only positional
                // arguments remain.
                List<string> argsList = new List<string>(args);

                int ptr = 0;
                Dictionary<string, string> dynamicArgs = new Dictionary<string, string>();
                //pull out dynamic args
                string importLog = string.Empty;
                bool listVariables = false;
                // ptr advances only past unrecognized items; after a RemoveAt the next item shifts
                // into the same index, so positional arguments keep their relative order.
                while (ptr < argsList.Count)
                {
                    string curItem = argsList[ptr];

                    if (curItem == Constants.DebugFlag) //-debug
                    {
                        argsList.RemoveAt(ptr);
                        Debugger.Break();
                    }
                    else if (curItem == Constants.DumpVariablesFlag) //-vars flag
                    {
                        listVariables = true;
                        argsList.RemoveAt(ptr);
                    }
                    else if (curItem.StartsWith(Constants.ImportLogFlag)) //-importLog flag
                    {
                        // The split has no limit, so a value containing '=' yields more than two
                        // parts and throws, and a bare -importLog yields one part and throws as
                        // well.
                        string[] split = curItem.Split(new char[] { Constants.DynamicArgumentSeparator });
                        if (split.Length != 2)
                            throw new DeployerCoreException(Constants.ImportLogBadArgumentError, curItem);
                        importLog = split[1];
                        argsList.RemoveAt(ptr);
                    }
                    else if (curItem.StartsWith(Constants.DynamicArgumentPrefix)) //--argumentName=argumentValue
                    {
                        string dynVarString = curItem.Substring(Constants.DynamicArgumentPrefix.Length);
                        // The split is limited to two parts, so only the first '=' separates name
                        // from value: --env=a=b stores key env with value a=b, and a repeated name
                        // keeps its last value.
                        string[] split = dynVarString.Split(new char[] { Constants.DynamicArgumentSeparator }, 2);

                        if (split.Length != 2)
                            throw new DeployerCoreException(Constants.DynamicArgumentError, curItem);

                        dynamicArgs[split[0]] = split[1];

                        argsList.RemoveAt(ptr);
                    }
                    else
                    {
                        ptr++;
                    }
                }

                if (argsList.Count > 0 && argsList[0] == Constants.DebugFlag) //-debug (first listed option)
                    argsList.RemoveAt(0);

                //after all debug args, we hope to find results file
                if (argsList.Count == 3)
                {
                    resultsFile = argsList[2];
                    argsList.RemoveAt(2);
                }

                // With zero, or four or more, positionals the usage is printed and 1 is returned
                // before any configuration is loaded.
                if (argsList.Count != 1 && argsList.Count != 2) //now should just have scenario and run name
                {
                    Console.WriteLine(Constants.ProgramUsage);
                    return Constants.ErrorLevelBadArguments;
                }

                Instantiator instantiator = new Instantiator(Constants.DefaultConfigurationFilename);
                Scenario scenario = new Scenario(instantiator, argsList[0], dynamicArgs, importLog);

                // Without a run name nothing is executed, and -vars chooses between listing
                // variables and listing runs.
                if (argsList.Count == 2) //we have run name
                {
                    scenario.ExecuteRun(argsList[1], ref results);
                }
                else
                {
                    if (listVariables)
                        scenario.ListVariables();
                    else
                        scenario.ListRuns();
                }
            }
            catch (DeployerCoreException exc)
            {
                // Only the message and the first inner exception's message are shown, without
                // stack traces.
                Console.WriteLine(Constants.ErrorCoreExceptionOccured, exc.Message);
                if (exc.InnerException != null)
                    Console.WriteLine(exc.InnerException.Message);
                return Constants.ErrorLevelDeployerException;
            }
            catch (Exception exc)
            {
                Console.WriteLine(Constants.ErrorGeneralExceptionOccured, exc.Message, exc.StackTrace);
                Exception innerExc = exc.InnerException;
                // This walks the whole inner-exception chain, printing each message with its stack
                // trace.
                while (innerExc != null)
                {
                    Console.WriteLine(Constants.ErrorGeneralExceptionOccured, innerExc.Message, innerExc.StackTrace);
                    innerExc = innerExc.InnerException;
                }
                return Constants.ErrorLevelGeneralException;
            }
            finally
            {
                // This runs on every exit from the try, including the usage return and both catch
                // paths, so results are saved whenever a path was given and results is non-null.
                if (resultsFile != null && results != null)
                {
                    if (File.Exists(resultsFile))
                    {
                        File.Delete(resultsFile);
                    }
                    // An existing file is deleted first, and the saved text is the SavedFromString
                    // line, a newline, then the results' outer XML.
                    string toWrite = Constants.SavedFromString + Environment.NewLine + results.OuterXml;
                    File.WriteAllText(resultsFile, toWrite);
                }
            }

            return Constants.ErrorLevelNormal;
        }
    }
}
