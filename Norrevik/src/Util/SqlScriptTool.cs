/*
 * Runs SQL scripts against SQL Server by cutting them into batches at GO separator lines,
 * replacing each $(name) placeholder with its macro value and executing every batch with
 * ExecuteNonQuery. Scripts come from a file over an open connection or from a string inside a
 * transaction, and both paths share the same macro dictionary.
 */
namespace Norrevik.Util {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;


    /// <summary>
    /// Handles running Sql scripts.
    /// </summary>
    internal sealed class SqlScriptTool {
        /// <summary>
        /// Macro values keyed by name; each $(name) in a batch is replaced by its value.
        /// </summary>
        private Dictionary<string, string> m_macros;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SqlScriptTool() {
            m_macros = new Dictionary<string, string>();
        }

        /// <summary>
        /// Constructor that takes all macros.
        /// </summary>
        /// <param name="macros"></param>
        public SqlScriptTool(Dictionary<string, string> macros) {
            // Keeps the given dictionary itself, so later changes through either reference are
            // seen by both.
            m_macros = macros;
        }

        /// <summary>
        /// Indexed property for getting and setting macros.
        /// </summary>
        public string this[string macroName] {
            get {
                // A name that was never set throws KeyNotFoundException.
                return m_macros[macroName];                
            }
            set {
                m_macros[macroName] = value;
            }
        }

        /// <summary>
        /// Loads a script file, replace the macros and runs.
        /// </summary>
        /// <param name="fileName"></param>
        public void ExecuteScript(SqlConnection aConnection, string fileName) {
            using (StreamReader sr = new StreamReader(fileName)) {
                String line;
                StringBuilder query = new StringBuilder();
                while ((line = sr.ReadLine()) != null) {
                    line = line.Trim();
                    // A trimmed line that is GO, or starts with GO and a space, in any case ends
                    // the batch; the separator is not sent, so GO 5 splits once and does not
                    // repeat.
                    if(line.Equals("GO", StringComparison.InvariantCultureIgnoreCase) || line.StartsWith("GO ", StringComparison.InvariantCultureIgnoreCase)) {
                        ReplaceMacrosAndRunCommand(aConnection, query);
                        query = new StringBuilder();
                    }
                    else {
                        query.Append(line);
                        query.Append("\n");
                    }
                }
                // Text after the last separator still forms a batch and runs here.
                if (query.Length > 0) {
                    ReplaceMacrosAndRunCommand(aConnection, query);
                }
            }
        }

        private void ReplaceMacrosAndRunCommand(SqlConnection aConnection, StringBuilder aBuilder) {
            foreach (string macroName in m_macros.Keys) {
                // With DbName set to Sales, USE $(DbName) becomes USE Sales.
                aBuilder.Replace("$(" + macroName + ")", m_macros[macroName]);
            }
            SqlCommand sqlCmd = new SqlCommand(aBuilder.ToString(), aConnection);
            sqlCmd.ExecuteNonQuery();
            
        }

        public void ExecuteScriptInline(SqlTransaction sqlTrans, string script) {
            using(StringReader sr = new StringReader(script)) {
                String line;
                StringBuilder query = new StringBuilder();
                while((line = sr.ReadLine()) != null) {
                    line = line.Trim();
                    // Here the check is a case-sensitive prefix match on GO.
                    if (line.StartsWith("GO")) {
                        foreach (string macroName in this.m_macros.Keys) {
                            query.Replace("$(" + macroName + ")", m_macros[macroName]);
                        }
                        SqlCommand sqlCmd = new SqlCommand();
                        // The command joins the caller's transaction and its connection, so
                        // committing or rolling back stays with the caller.
                        sqlCmd.Transaction = sqlTrans;
                        sqlCmd.Connection = sqlTrans.Connection;
                        sqlCmd.CommandType = CommandType.Text;                        
                        sqlCmd.CommandText = query.ToString();

                        try {
                            sqlCmd.ExecuteNonQuery();
                        }
                        catch(Exception e) {
                            // The failing batch text goes into the message and the original
                            // exception is kept as the inner exception.
                            throw new Exception(string.Format("Error executing portion of SQL Script: {0}", sqlCmd.CommandText), e);
                        }
                        query = new StringBuilder();
                    }
                    else {
                        // Lines starting with a semicolon are left out of the batch.
                        if (!line.StartsWith(";")) {
                            query.Append(line);
                            query.Append("\n");
                        }
                    }
                }
            }
        }

    }
}
