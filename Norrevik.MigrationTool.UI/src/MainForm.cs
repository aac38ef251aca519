/*
 * Runs the migration tool's window. It fills the server, domain and document-type dropdowns,
 * builds an argument object for the selected tab, and hands every slow step to one
 * BackgroundWorker. Connect starts a domain listing; when that finishes, three domain dropdowns
 * are filled, the layout switches between domain and domainless mode and, in domainless mode, a
 * document-type listing for domain 0 starts. DoWork dispatches on the argument type to methods
 * that build a Scenario from a scenario XML file and execute a named run, and RunWorkerCompleted
 * reads the same argument object back to fill dropdowns or report the outcome. The results
 * XmlDocument is carried from run to run, buttonRun.Tag marks a run in progress so Run doubles as
 * Cancel, and SetUIState is called after each change to recompute which controls are enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Norrevik.DocumentDeployer.Core;
using Norrevik.MigrationTool.UI.Properties;
using SD = System.Drawing;

namespace Norrevik.MigrationTool.UI
{
    public partial class MainForm : Form
    {
        #region Constants

        /// <summary>
        /// Top used for the Export tab's configuration panel when no domain row is shown, so that
        /// panel moves up into the row's place.
        /// </summary>
        const int c_tabPanelControlTop = 28;
        /// <summary>
        /// Vertical gap in pixels between panels the code stacks. A panel at top 3 with height 33
        /// ends at 36, so the next panel goes to 42, the designer's own top for
        /// panelOtherOpsDomain.
        /// </summary>
        const int c_migrationPanelPadding = 6;
        /// <summary>
        /// File dialog filter in "description|patterns" form. The semicolon lets the picker show
        /// both .xsl and .xslt files; it is handed to the transform file panel.
        /// </summary>
        const string c_xslFileFilter = "XSL transform files|*.xsl;*.xslt";
        /// <summary>
        /// Filter for the optional DocId mapping file panel, which accepts only .xml files.
        /// </summary>
        const string c_xmlFileFilter = "XML files|*.xml";

        #endregion

        #region Member Variables

        /// <summary>
        /// Initial is before any connection, Loading is while a listing runs on the worker,
        /// Executing is while a Run is in progress, and Ready is idle. SetUIState maps each state
        /// to enabled flags.
        /// </summary>
        enum UIState
        {
            Initial,
            Loading,
            Executing,
            Ready
        }
        /// <summary>
        /// Hidden is the first member, so a Visibility field that has not been assigned reads as
        /// Hidden.
        /// </summary>
        enum Visibility
        {
            Hidden,
            Visible
        }

        /// <summary>
        /// Created in MainForm_Load around textBoxLog and attached to every Scenario built here.
        /// DoWork also writes exception text to it directly.
        /// </summary>
        UILoggingDestination _loggingDestination;
        /// <summary>
        /// Created once on load and shared by every Scenario. buttonLoadScenario_Click writes the
        /// current server root into its Configuration before listing runs.
        /// </summary>
        Instantiator _instantiator;
        /// <summary>
        /// Replaced by each background operation that builds a scenario. buttonRun_Click calls
        /// CancelCurrentOperation on whichever one was built last.
        /// </summary>
        Scenario _scenario;
        /// <summary>
        /// Results of the previous run. It is passed by reference into ExecuteRun so a run can
        /// replace it, it is seeded into Import and into reused Custom runs, and the Dump button
        /// shows it.
        /// </summary>
        XmlDocument _resultsDocument;
        /// <summary>
        /// Last state applied by SetUIState, after its busy-worker adjustment.
        /// </summary>
        UIState _currentUIState;
        /// <summary>
        /// Read live from the combo, so it holds whatever is typed, even before Connect is pressed.
        /// </summary>
        string DbxlUrl
        {
            get { return comboBoxDbxlUrl.Text; }
        }
        /// <summary>
        /// Built in the constructor rather than the designer, and shown or hidden by the Other
        /// Operations view methods.
        /// </summary>
        FileSelectPanel m_docIdRemapPanel;
        FileSelectPanel m_transformFilePanel;
        MigrationTextBoxPanel m_connectionStringPanel;
        #endregion

        #region Controller Functions

        /// <summary>
        /// Places a code-built panel at left 8 inside parent and starts it hidden. A Setup…View
        /// method later sets its Top and Visible.
        /// </summary>
        private void AddEntryPanel(MigrationToolPanel panel, Panel parent)
        {
            panel.Left = 8;
            parent.Controls.Add(panel);
            panel.Visible = false;
        }

        /// <summary>
        /// Creates a file picker panel with a caption and dialog filter and adds it hidden to the
        /// Other Operations tab.
        /// </summary>
        private FileSelectPanel SetupFileSelectPanel(string caption, string fileFilter)
        {
            FileSelectPanel panel = new FileSelectPanel(caption, fileFilter);
            AddEntryPanel(panel, tabPageOtherOperations);
            return panel;
        }


        /// <summary>
        /// The designer controls must exist before the extra panels are added to
        /// tabPageOtherOperations, and all the panels must exist before the domain toggle, because
        /// it lays them out.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // The "\r\n" splits the caption over two lines in the panel's label.
            m_docIdRemapPanel = SetupFileSelectPanel("DocId Mapping\r\n(optional)", c_xmlFileFilter);
            m_transformFilePanel = SetupFileSelectPanel("Transform File", c_xslFileFilter);
            // Default transform: qForm-to-qForm-mini.xsl in the Scenarios folder beside the
            // executable, joined with the platform separator.
            m_transformFilePanel.SelectedPath = string.Concat(Path.GetDirectoryName(Application.ExecutablePath), Path.DirectorySeparatorChar,
                "Scenarios", Path.DirectorySeparatorChar, "qForm-to-qForm-mini.xsl");

            // An empty text means no override; GetOtherOperationArguments checks the trimmed text.
            m_connectionStringPanel = new MigrationTextBoxPanel("Connection string\r\n(optional)");
            AddEntryPanel(m_connectionStringPanel, tabPageOtherOperations);

            // Folder that holds this assembly, used to find the DLL whose version the label shows.
            string currAssemblyLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The version shown is that of Norrevik.MigrationTool.dll beside this assembly, not of
            // the UI itself.
            labelVersion.Text = string.Format("Version: {0}", Assembly.LoadFile(Path.Combine(currAssemblyLocation, "Norrevik.MigrationTool.dll")).GetName().Version.ToString());

            // Starts in domainless layout until a domain listing says otherwise. Through
            // SetupOtherTab this also arranges the Reshred view, which the designer checks by
            // default.
            ToggleDomainDropdownVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// Indicates whether we're in domainless mode.  
        /// </summary>
        private bool DomainlessMode { get { return m_domainDropdownVisibility == Visibility.Hidden; } }
        /// <summary>
        /// Set only through ToggleDomainDropdownVisibility, and read by DomainlessMode and the
        /// Other Operations views.
        /// </summary>
        Visibility m_domainDropdownVisibility;

        /// <summary>
        /// Records the mode first, since the tab layouts and later selection handlers read
        /// m_domainDropdownVisibility, then re-lays out each of the three tabs.
        /// </summary>
        private void ToggleDomainDropdownVisibility(Visibility visibility)
        {
            m_domainDropdownVisibility = visibility;
            ToggleOtherTabDomainVisibility(visibility);
            ToggleImportTabDomainVisibility(visibility);
            ToggleExportTabDomainVisibility(visibility);
        }

        /// <summary>
        /// When the domain row is hidden, the Export tab's configuration panel takes the row's top
        /// position (28 matches the designer's top for panelExportConfigDomain).
        /// </summary>
        private void ToggleExportTabDomainVisibility(Visibility visibility)
        {

            if (visibility == Visibility.Hidden)
            {
                panelExportConfig.Top = c_tabPanelControlTop;
            }
            else
            {
                // With the domain row visible, the row ends at 28 + 40 = 68, so the configuration
                // panel goes to 74, which matches its designer top.
                panelExportConfig.Top = panelExportConfigDomain.Bottom + c_migrationPanelPadding;
            }

            panelExportConfigDomain.Visible = visibility == Visibility.Visible;
        }

        /// <summary>
        /// The import path panel always stays at the top. The configuration panel sits below the
        /// domain row when that row shows, or takes its place when it is hidden.
        /// </summary>
        private void ToggleImportTabDomainVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Hidden)
            {
                // Path panel at 39 with height 40 ends at 79, so the configuration panel goes to
                // 85, the domain row's own designer top.
                panelImportConfig.Top = panelImportPath.Bottom + c_migrationPanelPadding;
            }
            else
            {
                // Domain row at 85 with height 40 ends at 125, so the configuration panel goes to
                // 131.
                panelImportConfig.Top = panelImportConfigDomain.Bottom + c_migrationPanelPadding;
            }
            panelImportConfigDomain.Visible = visibility == Visibility.Visible;
        }

        /// <summary>
        /// Shows or hides the Export Domain and Import Domain radio buttons on the Other Operations
        /// tab. With no domains, Reshred is checked so that a hidden option is never left selected.
        /// </summary>
        private void ToggleOtherTabDomainVisibility(Visibility visibility)
        {
            // Only the two domain operations depend on domains; Reshred and Transform stay visible
            // in both modes.
            bool visible = visibility == Visibility.Visible;
            this.radioButtonExportDomain.Visible = visible;
            this.radioButtonImportDomain.Visible = visible;

            if (!visible && (radioButtonImportDomain.Checked || radioButtonExportDomain.Checked))
            {
                // if we aren't showing them the domain dropdown all of the controls are for the DB operations.
                radioButtonReshred.Checked = true;
            }

            // Re-lays out the Other Operations panels for whichever radio button is checked now,
            // because the domain row's presence changes their positions.
            SetupOtherTab();
        }

        /// <summary>
        /// Central switch for control enablement. Handlers call it with Ready after nearly any
        /// change, and it works out what the current selections allow.
        /// </summary>
        private void SetUIState(UIState state)
        {
            // Ready waits for the worker: while it is busy, a load stays Loading and a run stays
            // Executing, so nothing can start it a second time.
            if (state == UIState.Ready && backgroundWorkerDocumentDeployer.IsBusy)
            {
                state = buttonRun.Tag != null ? UIState.Executing : UIState.Loading;
            }
            _currentUIState = state;
            switch (state)
            {
                // Before the first connection only the server root is editable. Connect needs a
                // non-empty URL, and Load on the Import tab needs a non-empty path.
                case UIState.Initial:
                    {
                        comboBoxDbxlUrl.Enabled = true;
                        comboBoxDomains.Enabled = false;
                        comboBoxDomainsImportTab.Enabled = false;
                        comboBoxDomainsOtherTab.Enabled = false;
                        
                        comboBoxDocTypes.Enabled = false;
                        comboBoxDocTypesOtherTab.Enabled = false;
                        comboBoxTargetDocTypesOtherTab.Enabled = false;
                        comboBoxLocalConfigurations.Enabled = false;

                        buttonLoad.Enabled = DbxlUrl.Length > 0;
                        buttonLoadImportedConfigurations.Enabled = textBoxImportPath.Text.Length > 0;
                        buttonRun.Enabled = false;
                    }
                    break;
                // A listing is running, so every selector and both Connect and Run stay off until
                // RunWorkerCompleted asks for Ready again.
                case UIState.Loading:
                    {
                        comboBoxDbxlUrl.Enabled = false;

                        comboBoxDocTypes.Enabled = false;
                        comboBoxDocTypesOtherTab.Enabled = false;
                        comboBoxTargetDocTypesOtherTab.Enabled = false;

                        comboBoxLocalConfigurations.Enabled = false;
                        comboBoxDomains.Enabled = false;
                        comboBoxDomainsImportTab.Enabled = false;
                        comboBoxDomainsOtherTab.Enabled = false;

                        buttonLoad.Enabled = false;
                        buttonRun.Enabled = false;
                    }
                    break;
                case UIState.Ready:
                    {
                        comboBoxDbxlUrl.Enabled = true;

                        // Each dropdown becomes usable only once it has been filled. Lists cleared
                        // by Connect stay disabled until their listing returns.
                        comboBoxDomains.Enabled = comboBoxDomains.Items.Count > 0;
                        comboBoxDomainsImportTab.Enabled = comboBoxDomainsImportTab.Items.Count > 0;
                        comboBoxDomainsOtherTab.Enabled = comboBoxDomainsOtherTab.Items.Count > 0;

                        comboBoxDocTypes.Enabled = comboBoxDocTypes.Items.Count > 0;
                        comboBoxDocTypesOtherTab.Enabled = comboBoxDocTypesOtherTab.Items.Count > 0;
                        comboBoxTargetDocTypesOtherTab.Enabled = comboBoxTargetDocTypesOtherTab.Items.Count > 0;
                        comboBoxLocalConfigurations.Enabled = comboBoxLocalConfigurations.Items.Count > 0;
                        
                        buttonLoad.Enabled = DbxlUrl.Length > 0;
                        // Run depends on the active tab and its selections; see
                        // ShouldEnableRunButton.
                        buttonRun.Enabled = ShouldEnableRunButton();
                        storeLogs.Enabled = true;
                    }
                    break;
                // While a run executes, the inputs are frozen so the arguments already handed to
                // the worker cannot drift from what is shown.
                case UIState.Executing:
                    {
                        comboBoxDbxlUrl.Enabled = false;

                        comboBoxDomains.Enabled = false;
                        comboBoxDomainsImportTab.Enabled = false;
                        comboBoxDomainsOtherTab.Enabled = false;

                        comboBoxDocTypes.Enabled = false;
                        comboBoxDocTypesOtherTab.Enabled = false;
                        comboBoxTargetDocTypesOtherTab.Enabled = false;
                        
                        comboBoxLocalConfigurations.Enabled = false;

                        buttonLoad.Enabled = false;
                        // Left enabled on purpose: buttonRun_Click has set its text to Cancel, and
                        // a click now cancels the run.
                        buttonRun.Enabled = true;
                        storeLogs.Enabled = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry 0 is the "Select..." placeholder added by PopulateDocTypeDropDown, so a Tag of 0
        /// means nothing is chosen. The cast assumes the combo holds ListEntry&lt;int&gt; items.
        /// </summary>
        private static bool DocTypeIsSelected(ComboBox docTypeComboBox)
        {
            return docTypeComboBox.SelectedItem != null && ((ListEntry<int>)docTypeComboBox.SelectedItem).Tag != 0;
           
        }

        /// <summary>
        /// Returns whether the active tab has everything its Run branch in buttonRun_Click and
        /// GetOtherOperationArguments will read, so those branches can cast selections without
        /// extra checks.
        /// </summary>
        private bool ShouldEnableRunButton()
        {
            if (tabControlMain.SelectedTab == tabPageExport)
            {
                return DocTypeIsSelected(comboBoxDocTypes);
            }
            else if (tabControlMain.SelectedTab == tabPageImport)
            {
                // The "Select..." entry for local configurations carries a null Tag, so it counts
                // as no choice. A domain must be chosen as well, and "(No Domain)" counts.
                return comboBoxLocalConfigurations.SelectedItem != null
                    && ((ListEntry<string>)comboBoxLocalConfigurations.SelectedItem).Tag != null
                    && DomainIsSelected(comboBoxDomainsImportTab);
            }
            else if (tabControlMain.SelectedTab == tabPageCustom)
            {
                // A Custom run needs a run name picked from the list that buttonLoadScenario_Click
                // fills.
                return listBoxScenarioRuns.SelectedIndex >= 0;
            }
            else if (tabControlMain.SelectedTab == tabPageOtherOperations)
            {
                // Reshred only needs a source document type.
                if (this.radioButtonReshred.Checked)
                {
                    return DocTypeIsSelected(comboBoxDocTypesOtherTab);
                }
                // Transform needs a source type, a target type and a transform file path; the
                // DocId mapping file stays optional.
                if (this.radioButtonBulkTransform.Checked)
                {
                    return DocTypeIsSelected(comboBoxDocTypesOtherTab)
                        && DocTypeIsSelected(comboBoxTargetDocTypesOtherTab)
                        && !string.IsNullOrEmpty(m_transformFilePanel.SelectedPath);
                }
                if (this.radioButtonExportDomain.Checked)
                {
                    return DomainIsSelected(comboBoxDomainsOtherTab) && !string.IsNullOrEmpty(DomainExportPath);
                }
                if (this.radioButtonImportDomain.Checked)
                {
                    // Import Domain needs a folder path, a domain folder from that path and a
                    // target domain on the server.
                    return !string.IsNullOrEmpty(DomainExportPath)
                        && DomainIsSelected(comboBoxImportDomains)
                        && DomainIsSelected(comboBoxDomainsOtherTab);
                }
            }
            // Reached on the Settings tab, and on Other Operations if no radio button is checked,
            // so Run stays disabled.
            return false;
        }

        /// <summary>
        /// Uses a soft cast, so an empty combo or a foreign item type counts as not selected. Only
        /// the placeholder entry is rejected, which lets "(No Domain)" with Tag 0 pass.
        /// </summary>
        private bool DomainIsSelected(ComboBox domainComboBox)
        {
            ListEntry<int> selectedItem = domainComboBox.SelectedItem as ListEntry<int>;
            return (selectedItem != null && selectedItem.Tag != MigrationConstants.SelectDomainIndex);
        }

        #endregion

        #region Form Event Handlers

        /// <summary>
        /// Sets the initial enablement first, then creates the logger and instantiator that every
        /// later scenario needs, rebuilds the server list and lists the scenario files.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            SetUIState(UIState.Initial);

            _loggingDestination = new UILoggingDestination(textBoxLog);
            // A relative file name, so it resolves against the process's current directory.
            _instantiator = new Instantiator(@"MigrationToolConfigUI.xml");

            // The combo text is bound to the saved server root. It is kept aside so that clearing
            // and refilling the item list does not lose it.
            string currVal = comboBoxDbxlUrl.Text;
            comboBoxDbxlUrl.Items.Clear();

            // One server per line of the Settings tab text. Blank lines are dropped, so "a", an
            // empty line and "b" give two entries.
            string[] urlVals = textBoxUrlValues.Text.Split(new string[]{Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string val in urlVals)
            {
                comboBoxDbxlUrl.Items.Add(val);
            }

            comboBoxDbxlUrl.Text = currVal;

            // Runs last because it reads the Scenarios folder, which exists only beside the
            // deployed assembly.
            ListScenarios();
        }

        /// <summary>
        /// Offers each file in the Scenarios folder whose root element is ScenarioDefinition. Each
        /// entry keeps the full path as Tag and the file name as display text. A missing folder
        /// makes Directory.GetFiles throw here.
        /// </summary>
        private void ListScenarios()
        {
            comboBoxScenarioPath.Items.Clear();
            string scenarioDir = GetScenarioPath();
            foreach (string scenarioPath in Directory.GetFiles(scenarioDir))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    // No resolver, so loading a file for a quick look does not fetch external DTDs
                    // or entities.
                    doc.XmlResolver = null;
                    doc.Load(scenarioPath);
                    // Other XML and non-XML files, such as the .variables preset files and .xsl
                    // transforms, are skipped. Parse errors are swallowed by the empty catch.
                    if (doc.DocumentElement.Name == "ScenarioDefinition")
                    {
                        comboBoxScenarioPath.Items.Add(
                            new ListEntry<string>(scenarioPath, Path.GetFileName(scenarioPath)));
                    }
                }
                catch (Exception)
                {
                }
            }
            // Pre-selects the first scenario so that Load has something to use; an empty folder
            // leaves the combo blank.
            if (comboBoxScenarioPath.Items.Count > 0)
            {
                comboBoxScenarioPath.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Scenarios folder beside this assembly. Every built-in run and the Custom tab resolve
        /// their files from here.
        /// </summary>
        private static string GetScenarioPath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), 
                        @"Scenarios");
        }

        /// <summary>
        /// Built-in operations all run out of Migrate.xml. The previous results document lets a run
        /// see earlier output, and the UI log destination is attached before the caller executes a
        /// run.
        /// </summary>
        private void InitializeScenario(Dictionary<string, string> dynamicArguments, XmlDocument previousResults)
        {
            string deployerPath = GetScenarioPath();
            _scenario = new Scenario(_instantiator, deployerPath + @"\Migrate.xml", dynamicArguments, previousResults);
            _scenario.Logging.AddLoggingDestination(_loggingDestination);

            // A new timestamped log file is opened per scenario when "Write Logs to Disk" is
            // checked, in addition to the on-screen log.
            if (storeLogs.Checked)
                AddLogFileDestination(_scenario);
        }

        /// <summary>
        /// GetLogFilePath returns null if the folder could not be prepared, and in that case only
        /// the screen log is used.
        /// </summary>
        private static void AddLogFileDestination(Scenario scenario)
        {
            string logFilePath = GetLogFilePath();
            if (logFilePath != null)
                scenario.Logging.AddLoggingDestination(new FileLoggingDestination(logFilePath, false));
        }

        /// <summary>
        /// Runs "ListDocTypes" with the server URL as the only argument and hands the updated
        /// results back through the argument object.
        /// </summary>
        private void ListDocumentTypes(BackgroundOperationListArguments arguments)
        {
            var dynamicArguments = new Dictionary<string, string>();
            dynamicArguments.Add("DBXLUrl", arguments.DbxlUrl);
            InitializeScenario(dynamicArguments, arguments.ResultsDocument);
            _scenario.ExecuteRun("ListDocTypes", ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        /// <summary>
        /// Runs "ListDomains". RunWorkerCompleted then reads the domain rows from
        /// /Results/Run/ListDomains in the document returned here.
        /// </summary>
        private void ListDomains(BackgroundOperationDomainArguments arguments)
        {
            var dynamicArguments = new Dictionary<string, string>();
            dynamicArguments.Add("DBXLUrl", arguments.DbxlUrl);
            InitializeScenario(dynamicArguments, arguments.ResultsDocument);
            _scenario.ExecuteRun("ListDomains", ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        private void ListDomainDocTypes(BackgroundOperationDomainDocTypeArguments arguments)
        {
            var dynamicArguments = new Dictionary<string, string>();
            dynamicArguments.Add("DBXLUrl", arguments.DbxlUrl);
            // The domain id goes in as text. Domainless mode passes 0, the same id as the "(No
            // Domain)" entry.
            dynamicArguments.Add("domainId", arguments.SelectedDomain.ToString());
            InitializeScenario(dynamicArguments, arguments.ResultsDocument);
            _scenario.ExecuteRun("ListDomainDocTypes", ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        /// <summary>
        /// Export takes the document type id and display name, the target folder, and four include
        /// flags.
        /// </summary>
        private void Export(BackgroundOperationExportArguments arguments)
        {
            var dynamicArguments = new Dictionary<string, string>();
            dynamicArguments.Add("DBXLUrl", arguments.DbxlUrl);
            dynamicArguments.Add("documentsDocType", arguments.SelectedDocType);
            dynamicArguments.Add("exportRoot", arguments.ExportPath);
            dynamicArguments.Add("documentsDocTypeName", arguments.SelectedDocTypeName);
            // Flags are passed as the strings "true" and "false", not as booleans, because every
            // dynamic argument is a string.
            dynamicArguments.Add("optionDocuments", arguments.SaveDocuments ? "true" : "false");
            dynamicArguments.Add("optionMapping", arguments.SaveMapping ? "true" : "false");
            dynamicArguments.Add("optionTaxonomy", arguments.SaveTaxonomy ? "true" : "false");
            dynamicArguments.Add("optionFlow", arguments.SaveWorkflow ? "true" : "false");
            InitializeScenario(dynamicArguments, arguments.ResultsDocument);
            _scenario.ExecuteRun("ExportFullDoctype", ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        /// <summary>
        /// Runs on the worker thread but only reads the file system. Each subfolder of the export
        /// path is treated as an exported configuration unless it is one of the taxonomy or
        /// workflow folders. A missing path throws, which DoWork turns into Failure with no list.
        /// </summary>
        private void LoadLocalTypes(BackgroundOperationLoadLocalArguments arguments)
        {
            List<string> localFolders = new List<string>();

            foreach (string dir in Directory.GetDirectories(arguments.ExportPath))
            {
                string dirName = Path.GetFileName(dir);
                // These names are compared ignoring case, so "qdtag" is excluded as well as
                // "QdTag".
                if (!dirName.Equals("QdHierarchy", StringComparison.InvariantCultureIgnoreCase)
                    && !dirName.Equals("QdCategory", StringComparison.InvariantCultureIgnoreCase)
                    && !dirName.Equals("QdTag", StringComparison.InvariantCultureIgnoreCase)
                    && !dirName.Equals("QdRating", StringComparison.InvariantCultureIgnoreCase)
                    && !dirName.Equals("QdFlow", StringComparison.InvariantCultureIgnoreCase))
                {
                    localFolders.Add(dirName);
                }
            }
            // The list travels back in Tag. RunWorkerCompleted casts it to List<string> to fill
            // the configuration dropdown.
            arguments.Tag = localFolders;
        }

        private void Import(BackgroundOperationImportArguments arguments)
        {
            var dynamicArguments = new Dictionary<string, string>();
            dynamicArguments.Add("DBXLUrl", arguments.DbxlUrl);
            dynamicArguments.Add("documentsDocType", arguments.SelectedDocType);
            // The domain id comes from the Import tab's domain combo as text; "(No Domain)" gives
            // "0".
            dynamicArguments.Add("domainId", arguments.SelectedDomainId);
            dynamicArguments.Add("importRoot", arguments.ImportPath);
            dynamicArguments.Add("optionDocuments", arguments.ImportDocuments ? "true" : "false");
            dynamicArguments.Add("optionMapping", arguments.ImportMapping ? "true" : "false");
            dynamicArguments.Add("optionTaxonomy", arguments.ImportTaxonomy ? "true" : "false");
            dynamicArguments.Add("optionFlow", arguments.ImportWorkflow ? "true" : "false");
            // Server and catalog text is passed through unchanged from the Import tab's boxes,
            // which are bound to saved settings.
            dynamicArguments.Add("databaseServer", arguments.DatabaseServer);
            dynamicArguments.Add("initialCatalog", arguments.InitialCatalog);

            // buttonRun_Click seeds ResultsDocument with the last results for Import, so this run
            // starts from what the previous run produced.
            InitializeScenario(dynamicArguments, arguments.ResultsDocument);
            _scenario.ExecuteRun("ImportFullDoctype", ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        /// <summary>
        /// Builds a scenario from any scenario file and runs the chosen run. Both the Custom tab
        /// and all four Other Operations actions come through here.
        /// </summary>
        private void RunGenericScenario(BackgroundOperationGenericArguments arguments)
        {
            Dictionary<string, string> dynamicArguments = new Dictionary<string, string>();
            foreach (Variable v in arguments.Variables)
            {
                // A null value becomes an empty string. A repeated name would make Dictionary.Add
                // throw, and DoWork would report it as Failure.
                dynamicArguments.Add(v.Name, (v.Value ?? string.Empty).ToString());
            }
            // Previous results are reused only when requested; otherwise the run starts with none.
            _scenario = new Scenario(_instantiator, arguments.ScenarioPath, dynamicArguments,
                                     arguments.ReuseResults ? _resultsDocument : null);
            _scenario.Logging.AddLoggingDestination(_loggingDestination);
            if (storeLogs.Checked)
                AddLogFileDestination(_scenario);
            // The named run must exist in the scenario file; for Other Operations the names are
            // fixed in GetOtherOperationArguments.
            _scenario.ExecuteRun(arguments.RunName, ref _resultsDocument);
            arguments.ResultsDocument = _resultsDocument;
        }

        /// <summary>
        /// Returns a new log file path under MigrationToolLogs in the user's Documents folder, or
        /// null after telling the user if the folder cannot be made.
        /// </summary>
        private static string GetLogFilePath()
        {
            string userPersonalFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string logFolderPath = Path.Combine(userPersonalFolder, @"MigrationToolLogs");
            string logFilePath;
            try
            {
                if (!Directory.Exists(logFolderPath))
                {
                    Directory.CreateDirectory(logFolderPath);
                }
                // The name is RunLog, then the date, a hyphen, the time to tenths of a second, and
                // .log, so runs started apart get separate files.
                logFilePath = Path.Combine(logFolderPath,
                    "RunLog" + DateTime.Now.ToString("yyyyMMdd-HHmmssf") + ".log");
            }
            catch
            {
                // A message box from this helper appears on whichever thread InitializeScenario
                // runs, which is the worker thread during DoWork.
                MessageBox.Show("Unable to create log file.  Proceeding without creating a log file.");
                logFilePath = null;
            }
            return logFilePath;
        }

        /// <summary>
        /// Worker-thread entry point. It chooses the operation from the argument type, casts the
        /// argument to its concrete class, and records the outcome in Status rather than letting an
        /// exception escape.
        /// </summary>
        private void backgroundWorkerDocumentDeployer_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundOperationBaseArguments args = (BackgroundOperationBaseArguments)e.Argument;
            // Set before any work, so RunWorkerCompleted always gets the argument object back,
            // even when an operation fails.
            e.Result = args;

            try
            {
                switch (args.Type)
                {
                    case BackgroundOperationBaseArguments.OperationType.LoadDomainDocTypes:
                        ListDomainDocTypes((BackgroundOperationDomainDocTypeArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.LoadDomains:
                        ListDomains((BackgroundOperationDomainArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.Export:
                        Export((BackgroundOperationExportArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.LoadLocalDocumentTypes:
                        LoadLocalTypes((BackgroundOperationLoadLocalArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.Import:
                        Import((BackgroundOperationImportArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.Generic:
                        RunGenericScenario((BackgroundOperationGenericArguments)args);
                        break;
                    case BackgroundOperationBaseArguments.OperationType.ExportDomain:
                        RunExportDomainScenario((BackgroundOperationDomainExportArguments)args);
                        break;
                    default:
                        break;
                }
                // Cancellation is read only after the operation returns. A run cancelled partway
                // through is still a completed call, and it is marked Cancelled rather than
                // Success.
                args.Status = backgroundWorkerDocumentDeployer.CancellationPending
                    ? BackgroundOperationBaseArguments.OperationStatus.Cancelled
                    : BackgroundOperationBaseArguments.OperationStatus.Success;
            }
            catch (Exception exception)
            {
                args.Status = BackgroundOperationBaseArguments.OperationStatus.Failure;
                var logMessageBuilder = new StringBuilder();
                logMessageBuilder.AppendFormat(
                    "An exception has occurred: {0}{1}",
                    exception.Message,
                    Environment.NewLine);
                // Walks the full InnerException chain, one line per level, so the root cause below
                // wrapper exceptions reaches the log.
                for (Exception innerException = exception.InnerException;
                     innerException != null;
                     innerException = innerException.InnerException)
                {
                    logMessageBuilder.AppendFormat(
                        "Inner exception: {0}{1}",
                        innerException.Message,
                        Environment.NewLine);
                }
                // Failures are only logged here; the completion handler shows the Failure message
                // for Run operations.
                _loggingDestination.LogLine(logMessageBuilder.ToString() + Environment.NewLine);
            }
        }

        /// <summary>
        /// Steps a small state machine. From Start it moves to ListingDoctypes and lists the
        /// domain's document types, tagged for the Other Operations tab.
        /// </summary>
        private void RunExportDomainScenario(BackgroundOperationDomainExportArguments arguments)
        {
            // Both DoWork and RunWorkerCompleted call this with the same object. On the second
            // call the state is no longer Start, so nothing more happens.
            if (arguments.State == BackgroundOperationDomainExportArguments.ExportState.Start)
            {
                arguments.State = BackgroundOperationDomainExportArguments.ExportState.ListingDoctypes;
                var doctypeArguments = new BackgroundOperationDomainDocTypeArguments(
                    arguments.DbxlUrl, BackgroundOperationBaseArguments.AffectedTab.OtherOperations, arguments.DomainId);
                doctypeArguments.ResultsDocument = arguments.ResultsDocument;
                ListDomainDocTypes(doctypeArguments);
            }

        }

        /// <summary>
        /// Runs on the UI thread after each operation. It branches on the same Type that DoWork
        /// used, and every branch ends by restoring an idle UI state.
        /// </summary>
        private void backgroundWorkerDocumentDeployer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BackgroundOperationBaseArguments args = (BackgroundOperationBaseArguments)e.Result;

            switch (args.Type)
            {
                case BackgroundOperationBaseArguments.OperationType.LoadDomainDocTypes:
                    // Connect was switched off for the listing; it is turned back on before Ready
                    // recomputes the other controls.
                    buttonLoad.Enabled = true;

                    // A failed listing can leave ResultsDocument null; then the dropdowns keep
                    // whatever items they had.
                    if (args.ResultsDocument != null)
                    {
                        XmlNodeList docTypeXmlNodes = args.ResultsDocument.SelectNodes(
                            @"/Results/Run/ListDomainDocTypes/ActionResult/Rows/row");

                        
                        // Tab is a flag set, so one listing can fill the Export dropdown and both
                        // Other Operations dropdowns at once.
                        BackgroundOperationBaseArguments.AffectedTab tab = ((BackgroundOperationDomainDocTypeArguments)args).Tab;
                        if ((tab & BackgroundOperationBaseArguments.AffectedTab.Export) != 0)
                        {
                            PopulateDocTypeDropDown(docTypeXmlNodes, comboBoxDocTypes);
                        }
                        if ((tab & BackgroundOperationBaseArguments.AffectedTab.OtherOperations) != 0)
                        {
                            PopulateDocTypeDropDown(docTypeXmlNodes, comboBoxDocTypesOtherTab);
                            PopulateDocTypeDropDown(docTypeXmlNodes, comboBoxTargetDocTypesOtherTab);
                        }
                    }

                    // The three doc-type dropdowns select index 0 as they fill and so raise their
                    // own Ready calls; this one covers the case where nothing was filled.
                    SetUIState(UIState.Ready);
                    break;
                case BackgroundOperationBaseArguments.OperationType.LoadDomains:
                    buttonLoad.Enabled = true;
                    if (args.ResultsDocument != null)
                    {
                        XmlNodeList domainXmlNodes = args.ResultsDocument.SelectNodes(
                            @"/Results/Run/ListDomains/ActionResult/Rows/row");

                        // Switch the mode before filling. Filling selects an entry, and the domain
                        // handlers check DomainlessMode to decide whether to start a doc-type
                        // load.
                        ToggleDomainDropdownVisibility(domainXmlNodes.Count == 0 ? Visibility.Hidden : Visibility.Visible);
                
                        PopulateDomainsDropDown(domainXmlNodes, comboBoxDomains);
                        PopulateDomainsDropDown(domainXmlNodes, comboBoxDomainsImportTab);
                        PopulateDomainsDropDown(domainXmlNodes, comboBoxDomainsOtherTab);
                            
                        // With no domains the handlers skip loading, so doc types for domain 0 are
                        // requested here for Export and Other Operations together. This works
                        // because the worker is already idle inside the completion handler.
                        if (DomainlessMode)
                        {
                            TryLoadDomainDoctypes(
                                BackgroundOperationBaseArguments.AffectedTab.Export
                                | BackgroundOperationBaseArguments.AffectedTab.OtherOperations, 0);
                        }
                    }

                    // If the domainless load above has just started, the worker is busy and the
                    // guard in SetUIState keeps the state Loading.
                    SetUIState(UIState.Ready);
                    break;
                case BackgroundOperationBaseArguments.OperationType.Export:
                case BackgroundOperationBaseArguments.OperationType.Import:
                case BackgroundOperationBaseArguments.OperationType.Generic:
                    // Undo what buttonRun_Click did on start. Tag is cleared before SetUIState, so
                    // the busy check reads the run as finished.
                    buttonRun.Text = "&Run";
                    buttonRun.Enabled = true;
                    buttonRun.Tag = null;
                    SetUIState(UIState.Ready);
                    string message = String.Empty;
                    switch (args.Status)
                    {
                        case BackgroundOperationBaseArguments.OperationStatus.Success:
                            message = "Success";
                            break;
                        case BackgroundOperationBaseArguments.OperationStatus.Failure:
                            message = "Failure";
                            break;
                        case BackgroundOperationBaseArguments.OperationStatus.Cancelled:
                            // A cancelled run is reported as a success; the work done before
                            // cancelling is kept.
                            message = "Success (Cancelled)";
                            break;
                        default:
                            message = "Invalid state";
                            break;
                    }
                    MessageBox.Show(this, message);
                    break;
                case BackgroundOperationBaseArguments.OperationType.LoadLocalDocumentTypes:
                    {
                        // Called before the items are added. Selecting index 0 below raises
                        // SelectedIndexChanged, which calls Ready again and enables the now-filled
                        // combo.
                        SetUIState(UIState.Ready);
                        if (args.Tag != null)
                        {
                            // Placeholder with a null Tag, which ShouldEnableRunButton treats as
                            // no configuration chosen.
                            comboBoxLocalConfigurations.Items.Add(
                                new ListEntry<string>(null, "Select..."));
                            foreach (string s in (List<string>)args.Tag)
                            {
                                comboBoxLocalConfigurations.Items.Add(
                                    new ListEntry<string>(s, s));
                            }
                            comboBoxLocalConfigurations.SelectedIndex = 0;
                        }
                    }
                    break;
                case BackgroundOperationBaseArguments.OperationType.ExportDomain:
                    // The ExportDomain operation type is handed back to its state machine. Since
                    // DoWork already moved it past Start, nothing is run here.
                    RunExportDomainScenario((BackgroundOperationDomainExportArguments)args);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds a doc-type combo from result rows. Each row needs ID and Name child elements,
        /// and a non-numeric ID makes Int32.Parse throw.
        /// </summary>
        private static void PopulateDocTypeDropDown(XmlNodeList docTypeXmlNodes, ComboBox docTypeDropdown)
        {
            docTypeDropdown.Items.Clear();
            // Tag 0 marks the placeholder, which is why DocTypeIsSelected rejects 0.
            docTypeDropdown.Items.Add(new ListEntry<int>(0, "Select..."));

            foreach (XmlNode docTypeXmlNode in docTypeXmlNodes)
            {
                docTypeDropdown.Items.Add(
                    new ListEntry<int>(Int32.Parse(docTypeXmlNode["ID"].InnerText),
                                       docTypeXmlNode["Name"].InnerText));
            }
            // Always starts on the placeholder. This raises SelectedIndexChanged, and the handlers
            // turn that into a Ready state update.
            docTypeDropdown.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike the doc-type helper, this does not clear the combo; buttonLoad_Click clears all
        /// three domain combos before the listing starts.
        /// </summary>
        private static void PopulateDomainsDropDown(XmlNodeList domainXmlNodes, ComboBox domainDropdown)
        {
            domainDropdown.Items.Add(new ListEntry<int>(MigrationConstants.SelectDomainIndex, "Select..."));

            // "(No Domain)" uses id 0, the same id that domainless mode loads doc types for.
            domainDropdown.Items.Add(new ListEntry<int>(0, "(No Domain)"));

            foreach (XmlNode domainXmlNode in domainXmlNodes)
            {
                domainDropdown.Items.Add(
                    new ListEntry<int>(Int32.Parse(domainXmlNode["ID"].InnerText),
                                       domainXmlNode["Name"].InnerText));
            }

            // Two server domains give four entries: placeholder, "(No Domain)" and the two
            // domains, with the placeholder selected. With none, "(No Domain)" at index 1 is
            // selected so the Import tab can run without a choice.
            if (domainXmlNodes.Count == 0)
            {
                domainDropdown.SelectedIndex = 1;
            }
            else
            {
                domainDropdown.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Connect clears the domain and doc-type lists so that results from an earlier server
        /// cannot mix with the new one, then starts a domain listing on the worker.
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            comboBoxDocTypes.Items.Clear();
            comboBoxDocTypesOtherTab.Items.Clear();
            comboBoxDomains.Items.Clear();
            comboBoxDomainsImportTab.Items.Clear();
            comboBoxDomainsOtherTab.Items.Clear();
            // Must come before RunWorkerAsync. The clears above raise selection events whose Ready
            // calls should not enable anything yet.
            SetUIState(UIState.Loading);

            var arguments = new BackgroundOperationDomainArguments(DbxlUrl);
            backgroundWorkerDocumentDeployer.RunWorkerAsync(arguments);
        }

        /// <summary>
        /// Lists exported configurations from the Import tab's folder on the worker thread. The
        /// result is handled by the LoadLocalDocumentTypes branch of RunWorkerCompleted.
        /// </summary>
        private void buttonLoadImportedConfigurations_Click(object sender, EventArgs e)
        {
            comboBoxLocalConfigurations.Items.Clear();
            SetUIState(UIState.Loading);
            var arguments = new BackgroundOperationLoadLocalArguments(DbxlUrl, textBoxImportPath.Text);
            backgroundWorkerDocumentDeployer.RunWorkerAsync(arguments);
        }

        /// <summary>
        /// One button with two roles. A non-null Tag means a run is in progress and the click
        /// cancels it; otherwise the click builds arguments for the active tab and starts the
        /// worker.
        /// </summary>
        private void buttonRun_Click(object sender, EventArgs e)
        {
            if (buttonRun.Tag != null)
            {
                // CancelAsync only raises CancellationPending, which DoWork reads after the run
                // returns. CancelCurrentOperation asks the running scenario itself to stop.
                backgroundWorkerDocumentDeployer.CancelAsync();
                _scenario.CancelCurrentOperation();
                // Disabled until RunWorkerCompleted resets the button, so the cancel request
                // cannot be sent twice.
                buttonRun.Enabled = false;
            }
            else
            {
                // Set before SetUIState, so the busy check there and in later Ready calls reads
                // the worker as executing rather than loading.
                buttonRun.Tag = true;
                buttonRun.Text = "Cancel";
                SetUIState(UIState.Executing);

                BackgroundOperationBaseArguments arguments;

                if (tabControlMain.SelectedTab == tabPageExport)
                {
                    ListEntry<int> docType = (ListEntry<int>)comboBoxDocTypes.SelectedItem;
                    // The document type id goes in as text and its display name as the export
                    // name.
                    arguments = new BackgroundOperationExportArguments(DbxlUrl, docType.Tag.ToString(),
                                                                       textBoxExportPath.Text,
                                                                       docType.DisplayValue,
                                                                       checkBoxSaveDocuments.Checked,
                                                                       checkBoxSaveMapping.Checked,
                                                                       checkBoxSaveTaxonomy.Checked,
                                                                       checkBoxSaveWorkflow.Checked);
                }
                else if (tabControlMain.SelectedTab == tabPageImport)
                {
                    arguments = new BackgroundOperationImportArguments(
                        DbxlUrl,
                        ((ListEntry<string>)comboBoxLocalConfigurations.SelectedItem).Tag,
                        ((ListEntry<int>)comboBoxDomainsImportTab.SelectedItem).Tag.ToString(),
                        textBoxImportPath.Text,
                        checkBoxImportDocuments.Checked,
                        checkBoxImportMapping.Checked,
                        checkBoxImportTaxonomy.Checked,
                        checkBoxImportWorkflow.Checked,
                        textBoxDatabaseServer.Text,
                        textBoxInitialCatalog.Text);
                    // Only Import is seeded with the last results. Export and the domain
                    // operations start with the results their argument class gives them.
                    arguments.ResultsDocument = _resultsDocument;
                }
                else if (tabControlMain.SelectedTab == tabPageOtherOperations)
                {
                    arguments = GetOtherOperationArguments();
                }
                else
                {
                    // Reached from the Custom tab; on the Settings tab ShouldEnableRunButton keeps
                    // Run disabled. Column 0 holds variable names and column 1 their possibly
                    // edited values.
                    List<Variable> variableList = new List<Variable>();

                    foreach (DataGridViewRow row in dataGridViewScenarioVariables.Rows)
                    {
                        variableList.Add(new Variable((string)row.Cells[0].Value, row.Cells[1].Value));
                    }
                    // The run name is the selected list entry as text, and the saved results are
                    // reused only when the box is ticked.
                    arguments = new BackgroundOperationGenericArguments(DbxlUrl, variableList, GetScenarioPathFromCombo(), (string)listBoxScenarioRuns.SelectedItem, checkBoxReuseResults.Checked);
                }

                backgroundWorkerDocumentDeployer.RunWorkerAsync(arguments);
            }
        }

        /// <summary>
        /// Returns the Tag of the selected ListEntry&lt;T&gt;. A missing selection or a different
        /// item type throws an ApplicationException that names T.
        /// </summary>
        private static T GetSelectedValue<T>(ComboBox comboBox)
        {
            ListEntry<T> id = comboBox.SelectedItem as ListEntry<T>;
            if ( id == null )
            {
                throw new ApplicationException(string.Format("Selected combo box item is not of type ListEntry<{0}>.", typeof(T).Name));
            }
            return id.Tag;
        }

        /// <summary>
        /// Maps the checked Other Operations radio button to a run in a scenario file under
        /// Scenarios. Each branch reads only the controls its view shows.
        /// </summary>
        private BackgroundOperationBaseArguments GetOtherOperationArguments()
        {
            BackgroundOperationBaseArguments arguments;
            
            if (radioButtonReshred.Checked)
            {
                // reshred all documents
                List<Variable> variables = new List<Variable>();
                // The id is passed as text, and the server URL goes in as a variable as well as
                // the argument's own URL.
                variables.Add(new Variable("docType", GetSelectedValue<int>(comboBoxDocTypesOtherTab).ToString()));
                variables.Add(new Variable("DBXLUrl", DbxlUrl));

                // Reshred has its own scenario file, ReshredDocuments.xml, and its own run name;
                // the other three operations use Migrate.xml.
                arguments = new BackgroundOperationGenericArguments(comboBoxDbxlUrl.Text, variables,
                    System.IO.Path.Combine(GetScenarioPath(), @"ReshredDocuments.xml"), "ReshredDocuments", false);
            }
            else if (radioButtonBulkTransform.Checked)
            {
                // transform and Migrate action

                List<Variable> variables = new List<Variable>();
                // Both types must be real selections; ShouldEnableRunButton checks this before Run
                // can be pressed.
                int selectedDoctype = GetSelectedValue<int>(comboBoxDocTypesOtherTab);
                int selectedTargetDoctype = GetSelectedValue<int>(comboBoxTargetDocTypesOtherTab);

                variables.Add(new Variable("sourceDocType", selectedDoctype.ToString()));
                variables.Add(new Variable("destDocType", selectedTargetDoctype.ToString()));
                variables.Add(new Variable("transformFilePath", m_transformFilePanel.SelectedPath));
                variables.Add(new Variable("DBXLUrl", DbxlUrl));
                // In domainless mode the domain combo holds "(No Domain)", so this passes "0".
                variables.Add(new Variable("domainId", GetSelectedValue<int>(comboBoxDomainsOtherTab).ToString()));
                // May be empty, since the DocId mapping file is optional.
                variables.Add(new Variable("customRemapPath", m_docIdRemapPanel.SelectedPath));

                arguments = new BackgroundOperationGenericArguments(DbxlUrl, variables, 
                    System.IO.Path.Combine(GetScenarioPath(), "Migrate.xml"), "TransformDocuments", false);
            }
            else if (radioButtonExportDomain.Checked)
            {
                ListEntry<int> selectedDomain = comboBoxDomainsOtherTab.SelectedItem as ListEntry<int>;
                List<Variable> variables = new List<Variable>();

                variables.Add(new Variable("DBXLUrl", DbxlUrl));
                // Unlike the other branches, the domain id is passed as an int, not as text.
                variables.Add(new Variable("domainId", selectedDomain.Tag));
                variables.Add(new Variable("domainName", selectedDomain.DisplayValue));
                // A whole-domain export always includes documents, workflow, mapping and taxonomy;
                // there are no check boxes for this operation.
                variables.Add(new Variable("optionDocuments", "true"));
                variables.Add(new Variable("optionFlow", "true"));
                variables.Add(new Variable("optionMapping", "true"));
                variables.Add(new Variable("optionTaxonomy", "true"));
                variables.Add(new Variable("exportRoot", DomainExportPath));

                arguments = new BackgroundOperationGenericArguments(DbxlUrl, variables,
                    System.IO.Path.Combine(GetScenarioPath(), "Migrate.xml"), "ExportDomain", false);
            }
            else if (radioButtonImportDomain.Checked)
            {
                // Import Domain
                ListEntry<int> exportDomain = comboBoxImportDomains.SelectedItem as ListEntry<int>;
                ListEntry<int> targetDomain = comboBoxDomainsOtherTab.SelectedItem as ListEntry<int>;
                List<Variable> variables = new List<Variable>();

                variables.Add(new Variable("DBXLUrl", DbxlUrl));
                variables.Add(new Variable("domainId", targetDomain.Tag));
                // The source is the chosen subfolder of the path. For example, path D:\Exports
                // with folder Sales gives D:\Exports\Sales.
                variables.Add(new Variable("importRoot", Path.Combine(DomainExportPath, exportDomain.DisplayValue)));
                variables.Add(new Variable("customRemapPath", m_docIdRemapPanel.SelectedPath));
                // The catalog name is built from the target domain: a domain shown as Sales gives
                // FBDB_Sales.
                variables.Add(new Variable("initialCatalog", "FBDB_" + targetDomain.DisplayValue));
                // A blank or whitespace-only entry means no override. The flag is written with
                // XmlConvert as "true" or "false", and the override string is added only when the
                // flag is true.
                bool doOverrideConnectionString = m_connectionStringPanel.Text.Trim().Length > 0;
                variables.Add(new Variable("doOverrideConnectionString", XmlConvert.ToString(doOverrideConnectionString)));
                if (doOverrideConnectionString)
                {
                    variables.Add(new Variable("connectionStringOverride", m_connectionStringPanel.Text));
                }

                arguments = new BackgroundOperationGenericArguments(DbxlUrl, variables,
                    System.IO.Path.Combine(GetScenarioPath(), "Migrate.xml"), "ImportDomain", false);
            }
            else
            {
                // Reached only if no radio button is checked. It is thrown on the UI thread, not
                // inside DoWork.
                throw new ApplicationException("Unexpected action: No operation selected");
            }

            return arguments;
        }

        /// <summary>
        /// Opens the folder dialog at the current export path when there is one, and writes back
        /// only on OK.
        /// </summary>
        private void buttonSelectedExportPath_Click(object sender, EventArgs e)
        {
            if (textBoxExportPath.Text.Length > 0)
            {
                folderBrowserDialogExport.SelectedPath = textBoxExportPath.Text;
            }
            if (folderBrowserDialogExport.ShowDialog(this) == DialogResult.OK)
            {
                textBoxExportPath.Text = folderBrowserDialogExport.SelectedPath;
            }
        }

        /// <summary>
        /// The text boxes are bound with OnPropertyChanged, so the settings already hold the typed
        /// values; saving here persists them for the next start.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.Save();
        }

        private void buttonClearLog_Click(object sender, EventArgs e)
        {
            textBoxLog.Text = String.Empty;
        }

        /// <summary>
        /// Connect depends only on having some URL text, whether typed or picked from the list.
        /// </summary>
        private void comboBoxDbxlUrl_TextUpdate(object sender, EventArgs e)
        {
            buttonLoad.Enabled = DbxlUrl.Length > 0;
        }

        private void comboBoxDbxlUrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonLoad.Enabled = DbxlUrl.Length > 0;
        }

        private void comboBoxDocTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        private void comboBoxDocTypesOtherTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Shows the raw XML of the last results in the log box, replacing the log text; it does
        /// nothing before the first run.
        /// </summary>
        private void buttonDumpInternalHTML_Click(object sender, EventArgs e)
        {
            if (_resultsDocument != null)
            {
                textBoxLog.Text = _resultsDocument.OuterXml;
            }
        }

        /// <summary>
        /// Saves the same settings that closing the form saves, for example after editing the
        /// server list on the Settings tab.
        /// </summary>
        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            Settings.Default.Save();
        }

        /// <summary>
        /// Shares folderBrowserDialogExport with the Export tab, so the dialog's last folder
        /// carries over between the two tabs.
        /// </summary>
        private void buttonSelectImportPath_Click(object sender, EventArgs e)
        {
            if (textBoxImportPath.Text.Length > 0)
            {
                folderBrowserDialogExport.SelectedPath = textBoxImportPath.Text;
            }
            if (folderBrowserDialogExport.ShowDialog(this) == DialogResult.OK)
            {
                textBoxImportPath.Text = folderBrowserDialogExport.SelectedPath;
            }
        }

        /// <summary>
        /// This box and the Export tab's path box are both bound to the ExportPath setting, so
        /// editing either one changes the other.
        /// </summary>
        private void textBoxImportPath_TextChanged(object sender, EventArgs e)
        {
            buttonLoadImportedConfigurations.Enabled = textBoxImportPath.Text.Length > 0;

        }

        /// <summary>
        /// Recomputes Run, which is allowed only once a real configuration is chosen.
        /// </summary>
        private void comboBoxLocalConfigurations_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Joins the Scenarios folder with the combo text. If the text is already a rooted path,
        /// Path.Combine returns it unchanged.
        /// </summary>
        private string GetScenarioPathFromCombo()
        {
            return Path.Combine(GetScenarioPath(), comboBoxScenarioPath.Text);
        }

        /// <summary>
        /// Reads saved variable values from a sidecar file named after the scenario with
        /// ".variables" appended. A missing file gives an empty dictionary.
        /// </summary>
        private Dictionary<string, string> LoadVariablePresets(string scenarioPath)
        {
            Dictionary<string, string> variables = new Dictionary<string, string>();
            // The same name that buttonSaveVariables_Click writes, so presets round-trip.
            string variablePresetsPath = scenarioPath + @".variables";
            if (File.Exists(variablePresetsPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(variablePresetsPath);
                foreach (XmlNode node in doc.SelectNodes(@"/Variables/Variable"))
                {
                    string varName = node.Attributes["name"].Value;
                    string varValue = node.InnerText;
                    // Indexer assignment, so when a name repeats, the later element wins.
                    variables[varName] = varValue;
                }
            }
            return variables;
        }

        /// <summary>
        /// Lists a scenario's runs and variables without running anything. Runs fill the list box,
        /// and variables fill the grid with saved presets taking precedence.
        /// </summary>
        private void buttonLoadScenario_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(comboBoxScenarioPath.Text))
            {
                MessageBox.Show(@"Please select a scenario.");
                return;
            }
            string scenarioPath = GetScenarioPathFromCombo();
            Dictionary<string, string> variablePresets = LoadVariablePresets(scenarioPath);

            Dictionary<string, string> dynamicArguments = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(DbxlUrl))
            {
                // The scenario is resolved against the instantiator's configured server root, so
                // that is brought up to date first, but only when a URL is entered.
                _instantiator.Configuration.DbxlRoot = DbxlUrl;
            }
            // Built only to read GetRuns and GetVariables; the scenario used for execution is
            // created again in RunGenericScenario.
            Scenario scenario = new Scenario(_instantiator, scenarioPath, dynamicArguments, string.Empty);
            listBoxScenarioRuns.Items.Clear();
            foreach (string run in scenario.GetRuns())
            {
                listBoxScenarioRuns.Items.Add(run);
            }
            if (listBoxScenarioRuns.Items.Count > 0)
            {
                listBoxScenarioRuns.SelectedIndex = 0;
            }

            // The grid is rebuilt on each load, so edits that were not saved are lost when a
            // scenario is loaded again.
            dataGridViewScenarioVariables.Rows.Clear();
            foreach (KeyValuePair<string, object> pair in scenario.GetVariables())
            {
                object value = pair.Value;
                // A scenario variable with no saved preset keeps the default value from the
                // scenario.
                if (variablePresets.ContainsKey(pair.Key))
                {
                    value = variablePresets[pair.Key];
                }
                dataGridViewScenarioVariables.Rows.Add(pair.Key, value);
            }
        }

        private void listBoxScenarioRuns_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Writes each grid row as a Variable element whose name attribute holds the name and whose
        /// text holds the value, beside the scenario file.
        /// </summary>
        private void buttonSaveVariables_Click(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(@"<Variables/>");
            XmlNode variablesNode = doc.SelectSingleNode(@"Variables");
            foreach (DataGridViewRow row in dataGridViewScenarioVariables.Rows)
            {
                string varName = row.Cells[0].Value.ToString();
                // An empty cell is saved as an empty string, which LoadVariablePresets reads back
                // as empty.
                string varValue = (row.Cells[1].Value ?? string.Empty).ToString();
                XmlElement element = doc.CreateElement(@"Variable");
                element.SetAttribute(@"name", varName);
                element.InnerText = varValue;
                variablesNode.AppendChild(element);
            }
            // Overwrites any existing preset file for this scenario.
            string variablePresetsPath = GetScenarioPathFromCombo() + ".variables";
            doc.Save(variablePresetsPath);
        }

        /// <summary>
        /// In domain mode a domain choice loads its doc types for the Export tab. In domainless
        /// mode, the load for domain 0 has already been started by the LoadDomains completion.
        /// </summary>
        private void comboBoxDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!DomainlessMode)
            {
                TryLoadDomainDoctypes(comboBoxDomains, BackgroundOperationBaseArguments.AffectedTab.Export);
            }
        }

        private void comboBoxDomainsImportTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Loads doc types for the Other Operations tab, which fills both the source and target
        /// doc-type combos.
        /// </summary>
        private void comboBoxDomainsOtherTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!DomainlessMode)
            {
                TryLoadDomainDoctypes(comboBoxDomainsOtherTab, BackgroundOperationBaseArguments.AffectedTab.OtherOperations);
            }
        }

        /// <summary>
        /// The placeholder (-1) starts no load, but "(No Domain)" (0) does. The UI state is
        /// recomputed right away, and stays Loading until the load finishes.
        /// </summary>
        private void TryLoadDomainDoctypes(ComboBox dropdown, BackgroundOperationBaseArguments.AffectedTab affectedTab)
        {
            ListEntry<int> domain = dropdown.SelectedItem as ListEntry<int>;
            if (domain != null && domain.Tag >= 0)
            {
                TryLoadDomainDoctypes(affectedTab, domain.Tag);
            }
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Starts a listing on the shared worker. Callers reach it when the worker is idle, and
        /// RunWorkerAsync throws if it is still busy.
        /// </summary>
        private void TryLoadDomainDoctypes( BackgroundOperationBaseArguments.AffectedTab affectedTab, int domainId)
        {
            var arguments = new BackgroundOperationDomainDocTypeArguments(DbxlUrl, affectedTab, domainId);
            backgroundWorkerDocumentDeployer.RunWorkerAsync(arguments);
        }

        private void comboBoxTargetDocTypesOtherTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        #endregion

        /// <summary>
        /// CheckedChanged fires for the button being unchecked as well as the one being checked;
        /// only the checked one relays out, so each switch lays out once.
        /// </summary>
        private void otherTabRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton radio = sender as RadioButton;
            if (radio != null && radio.Checked)
            {
                SetupOtherTab();
            }
        }

        /// <summary>
        /// Exactly one radio in the panel is checked at a time, so only one view method runs.
        /// </summary>
        private void SetupOtherTab()
        {
            if (this.radioButtonExportDomain.Checked)
            {
                SetupExportDomainView();
            }

            if (this.radioButtonReshred.Checked)
            {
                SetupReshredView();
            }

            if (this.radioButtonImportDomain.Checked)
            {
                SetupImportDomainView();
            }

            if (this.radioButtonBulkTransform.Checked)
            {
                SetupTransformAndMigrateView();
            }

        }

        /// <summary>
        /// Reshred needs only the doc type and, in domain mode, the domain above it; every other
        /// panel is hidden.
        /// </summary>
        private void SetupReshredView()
        {
            labelOtherOpsDomain.Text = "Do&main";
            panelTargetConfig.Visible = false;
            panelDomainExportPath.Visible = false;
            panelImportDomain.Visible = false;
            m_docIdRemapPanel.Visible = false;
            m_transformFilePanel.Visible = false;
            m_connectionStringPanel.Visible = false;
            panelOtherOpsDoctype.Visible = true;

            // domain dropdown is only visible if multiple domains exist (indicating a version 5.3 DB)
            bool domainMode = m_domainDropdownVisibility == Visibility.Visible;
            // The domain row comes and goes, so the doc-type row's Top is set each time rather
            // than left at the designer value.
            panelOtherOpsDomain.Visible = domainMode;
            if (domainMode)
            {
                // Operation panel ends at 36, so the domain row goes to 42 and, with height 40,
                // the doc-type row goes to 88.
                panelOtherOpsDomain.Top = this.panelOtherOpsOperation.Bottom + c_migrationPanelPadding;
                panelOtherOpsDoctype.Top = panelOtherOpsDomain.Bottom + c_migrationPanelPadding;
            }
            else
            {
                panelOtherOpsDoctype.Top = this.panelOtherOpsOperation.Bottom + c_migrationPanelPadding;
            }
        }

        /// <summary>
        /// Stacks domain, source type, target type, transform file and DocId mapping below the
        /// operation row, each 6 pixels under the one above.
        /// </summary>
        private void SetupTransformAndMigrateView()
        {
            m_connectionStringPanel.Visible = false;
            labelOtherOpsDomain.Text = "Do&main";
            // domain dropdown is only visible if multiple domains exist (indicating a version 5.3 DB)
            bool domainMode = m_domainDropdownVisibility == Visibility.Visible;
            panelOtherOpsDomain.Visible = domainMode;
            if (domainMode)
            {
                panelOtherOpsDomain.Top = this.panelOtherOpsOperation.Bottom + c_migrationPanelPadding;
                panelOtherOpsDoctype.Top = panelOtherOpsDomain.Bottom + c_migrationPanelPadding;
            }
            else
            {
                panelOtherOpsDoctype.Top = this.panelOtherOpsOperation.Bottom + c_migrationPanelPadding;
            }

            // Following the example above, the source row at 88 ends at 128, so the target row
            // goes to 134.
            panelTargetConfig.Top = panelOtherOpsDoctype.Bottom + c_migrationPanelPadding;
            
            m_transformFilePanel.Visible = true;
            // Positioned after the target row's Top is set, because its own Top is taken from that
            // row's Bottom.
            m_transformFilePanel.Top = panelTargetConfig.Bottom + c_migrationPanelPadding;

            m_docIdRemapPanel.Visible = true;
            m_docIdRemapPanel.Top = m_transformFilePanel.Bottom + c_migrationPanelPadding;
            
            panelTargetConfig.Visible = true;
            panelDomainExportPath.Visible = false;
            panelOtherOpsDoctype.Visible = true;
            panelImportDomain.Visible = false;
        }

        /// <summary>
        /// The domain row is always shown for export, whatever the mode, followed by the path row
        /// whose label is set back to Export Path.
        /// </summary>
        private void SetupExportDomainView()
        {
            labelOtherOpsDomain.Text = "Do&main";
            labelExportImportDomain.Text = "Export Path";
            panelTargetConfig.Visible = false;
            panelOtherOpsDoctype.Visible = false;
            panelImportDomain.Visible = false;
            m_docIdRemapPanel.Visible = false;
            m_transformFilePanel.Visible = false;
            m_connectionStringPanel.Visible = false;

            panelOtherOpsDomain.Visible = true;
            panelOtherOpsDomain.Top = panelOtherOpsOperation.Bottom + c_migrationPanelPadding;

            panelDomainExportPath.Visible = true;
            panelDomainExportPath.Top = panelOtherOpsDomain.Bottom + c_migrationPanelPadding;
        }

        /// <summary>
        /// The domain row is relabelled as the target domain, the shared path row as the import
        /// path, and the server-side panels stack below them.
        /// </summary>
        private void SetupImportDomainView()
        {
            labelOtherOpsDomain.Text = "Target Domain";
            panelOtherOpsDomain.Visible = true;
            panelOtherOpsDomain.Top = panelOtherOpsOperation.Bottom + c_migrationPanelPadding;

            labelExportImportDomain.Text = "Import Path";
            panelDomainExportPath.Visible = true;
            panelDomainExportPath.Top = panelOtherOpsDomain.Bottom + c_migrationPanelPadding;

            panelImportDomain.Visible = true;
            panelImportDomain.Top = panelDomainExportPath.Bottom + c_migrationPanelPadding;

            m_docIdRemapPanel.Visible = true;
            m_docIdRemapPanel.Top = panelImportDomain.Bottom + c_migrationPanelPadding;

            m_connectionStringPanel.Visible = true;
            m_connectionStringPanel.Top = m_docIdRemapPanel.Bottom + c_migrationPanelPadding;
            
            m_transformFilePanel.Visible = false;
            panelTargetConfig.Visible = false;
            panelOtherOpsDoctype.Visible = false;

            // Unlike the other views, this one recomputes Run at once, since its requirements
            // differ from the Export Domain view it shares panels with.
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// A new dialog each time. Assigning through DomainExportPath refreshes the import domain
        /// list as well as the text.
        /// </summary>
        private void buttonExportDomainBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                DomainExportPath = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Shared by Export Domain as the target folder and by Import Domain as the source folder.
        /// </summary>
        string DomainExportPath
        {
            get { return textBoxExportDomain.Text; }
            set 
            { 
                textBoxExportDomain.Text = value; 
                // Setting the path in code refreshes the folder list, while typing in the box only
                // updates enablement; the refresh button covers typed paths.
                PopulateImportDomains();
                SetUIState(UIState.Ready);
            }
        }

        /// <summary>
        /// Lists the chosen path's subfolders as importable domains, behind a placeholder. A path
        /// that does not exist leaves the list unchanged.
        /// </summary>
        private void PopulateImportDomains()
        {
            if (Directory.Exists(DomainExportPath))
            {
                DirectoryInfo exportRoot = new DirectoryInfo(DomainExportPath);
                DirectoryInfo[] subdirs = exportRoot.GetDirectories();
                this.comboBoxImportDomains.Items.Clear();
                if (subdirs.Length > 0)
                {
                    comboBoxImportDomains.Enabled = true;
                    comboBoxImportDomains.Items.Add(new ListEntry<int>(MigrationConstants.SelectDomainIndex, @"Select a domain..."));
                    for (int i = 0; i < subdirs.Length; i++)
                    {
                        // Tags are just positions 0, 1, 2 and so on. It is the folder name in
                        // DisplayValue that GetOtherOperationArguments turns into the import path.
                        comboBoxImportDomains.Items.Add(new ListEntry<int>(i, subdirs[i].Name));
                    }
                    comboBoxImportDomains.SelectedIndex = 0;
                }
                else
                {
                    // The list was cleared above, so a folder with no subfolders leaves an empty,
                    // disabled combo and Import Domain cannot run.
                    comboBoxImportDomains.Enabled = false;
                }
            }
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Typing a path only re-checks Run; it does not re-read the folder.
        /// </summary>
        private void textBoxExportDomain_TextChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        private void comboBoxImportDomains_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetUIState(UIState.Ready);
        }

        /// <summary>
        /// Re-reads the subfolders of the path as it is typed now.
        /// </summary>
        private void buttonRefreshImportDomains_Click(object sender, EventArgs e)
        {
            PopulateImportDomains();
        }
    }
}
