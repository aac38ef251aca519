namespace Norrevik.MigrationTool.UI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.comboBoxDbxlUrl = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageExport = new System.Windows.Forms.TabPage();
            this.panelExportConfigDomain = new System.Windows.Forms.Panel();
            this.comboBoxDomains = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.buttonSelectedExportPath = new System.Windows.Forms.Button();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxExportPath = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxSaveWorkflow = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveTaxonomy = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveMapping = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveDocuments = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.panelExportConfig = new System.Windows.Forms.Panel();
            this.comboBoxDocTypes = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPageImport = new System.Windows.Forms.TabPage();
            this.panelImportConfigDomain = new System.Windows.Forms.Panel();
            this.comboBoxDomainsImportTab = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.textBoxInitialCatalog = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.textBoxDatabaseServer = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.panelImportPath = new System.Windows.Forms.Panel();
            this.buttonSelectImportPath = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxImportPath = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.checkBoxImportWorkflow = new System.Windows.Forms.CheckBox();
            this.checkBoxImportTaxonomy = new System.Windows.Forms.CheckBox();
            this.checkBoxImportMapping = new System.Windows.Forms.CheckBox();
            this.checkBoxImportDocuments = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.panelImportConfig = new System.Windows.Forms.Panel();
            this.buttonLoadImportedConfigurations = new System.Windows.Forms.Button();
            this.comboBoxLocalConfigurations = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tabPageOtherOperations = new System.Windows.Forms.TabPage();
            this.panelImportDomain = new System.Windows.Forms.Panel();
            this.buttonRefreshImportDomains = new System.Windows.Forms.Button();
            this.comboBoxImportDomains = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.panelDomainExportPath = new System.Windows.Forms.Panel();
            this.buttonExportDomainBrowse = new System.Windows.Forms.Button();
            this.textBoxExportDomain = new System.Windows.Forms.TextBox();
            this.labelExportImportDomain = new System.Windows.Forms.Label();
            this.panelTargetConfig = new System.Windows.Forms.Panel();
            this.comboBoxTargetDocTypesOtherTab = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.panelOtherOpsOperation = new System.Windows.Forms.Panel();
            this.radioButtonImportDomain = new System.Windows.Forms.RadioButton();
            this.radioButtonExportDomain = new System.Windows.Forms.RadioButton();
            this.radioButtonBulkTransform = new System.Windows.Forms.RadioButton();
            this.radioButtonReshred = new System.Windows.Forms.RadioButton();
            this.panelOtherOpsDomain = new System.Windows.Forms.Panel();
            this.comboBoxDomainsOtherTab = new System.Windows.Forms.ComboBox();
            this.labelOtherOpsDomain = new System.Windows.Forms.Label();
            this.panelOtherOpsDoctype = new System.Windows.Forms.Panel();
            this.comboBoxDocTypesOtherTab = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.tabPageCustom = new System.Windows.Forms.TabPage();
            this.buttonSaveVariables = new System.Windows.Forms.Button();
            this.checkBoxReuseResults = new System.Windows.Forms.CheckBox();
            this.listBoxScenarioRuns = new System.Windows.Forms.ListBox();
            this.label20 = new System.Windows.Forms.Label();
            this.dataGridViewScenarioVariables = new System.Windows.Forms.DataGridView();
            this.Variable = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label19 = new System.Windows.Forms.Label();
            this.buttonLoadScenario = new System.Windows.Forms.Button();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.comboBoxScenarioPath = new System.Windows.Forms.ComboBox();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.buttonSaveSettings = new System.Windows.Forms.Button();
            this.buttonDumpInternalHTML = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxUrlValues = new System.Windows.Forms.TextBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonClearLog = new System.Windows.Forms.Button();
            this.backgroundWorkerDocumentDeployer = new System.ComponentModel.BackgroundWorker();
            this.folderBrowserDialogExport = new System.Windows.Forms.FolderBrowserDialog();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.storeLogs = new System.Windows.Forms.CheckBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel2.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageExport.SuspendLayout();
            this.panelExportConfigDomain.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelExportConfig.SuspendLayout();
            this.tabPageImport.SuspendLayout();
            this.panelImportConfigDomain.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panelImportPath.SuspendLayout();
            this.panelImportConfig.SuspendLayout();
            this.tabPageOtherOperations.SuspendLayout();
            this.panelImportDomain.SuspendLayout();
            this.panelDomainExportPath.SuspendLayout();
            this.panelTargetConfig.SuspendLayout();
            this.panelOtherOpsOperation.SuspendLayout();
            this.panelOtherOpsDomain.SuspendLayout();
            this.panelOtherOpsDoctype.SuspendLayout();
            this.tabPageCustom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScenarioVariables)).BeginInit();
            this.tabPageSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxLog
            // 
            this.textBoxLog.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxLog.Location = new System.Drawing.Point(16, 605);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.Size = new System.Drawing.Size(729, 69);
            this.textBoxLog.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(13, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(732, 71);
            this.panel1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(8, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(239, 29);
            this.label2.TabIndex = 2;
            this.label2.Text = "Deployment Tool";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(263, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "D A T A B A S E  A C C E L E R A T O R";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Image = global::Norrevik.MigrationTool.UI.Properties.Resources._839F77F;
            this.pictureBox1.Location = new System.Drawing.Point(582, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 71);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(433, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "This tool allows you to quickly export and import a document configuration and documents.";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.MistyRose;
            this.label4.Dock = System.Windows.Forms.DockStyle.Left;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(135, 52);
            this.label4.TabIndex = 3;
            this.label4.Text = "DBXL Server &Root";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.buttonLoad);
            this.panel2.Controls.Add(this.comboBoxDbxlUrl);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Location = new System.Drawing.Point(16, 142);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(729, 54);
            this.panel2.TabIndex = 4;
            // 
            // buttonLoad
            // 
            this.buttonLoad.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoad.Location = new System.Drawing.Point(644, 3);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 5;
            this.buttonLoad.Text = "&Connect";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // comboBoxDbxlUrl
            // 
            this.comboBoxDbxlUrl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDbxlUrl.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "DBXLServerRoot", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxDbxlUrl.FormattingEnabled = true;
            this.comboBoxDbxlUrl.Location = new System.Drawing.Point(145, 3);
            this.comboBoxDbxlUrl.Name = "comboBoxDbxlUrl";
            this.comboBoxDbxlUrl.Size = new System.Drawing.Size(480, 21);
            this.comboBoxDbxlUrl.TabIndex = 6;
            this.comboBoxDbxlUrl.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.DBXLServerRoot;
            this.comboBoxDbxlUrl.SelectedIndexChanged += new System.EventHandler(this.comboBoxDbxlUrl_SelectedIndexChanged);
            this.comboBoxDbxlUrl.TextUpdate += new System.EventHandler(this.comboBoxDbxlUrl_TextUpdate);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DimGray;
            this.label5.Location = new System.Drawing.Point(142, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(219, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "(e.g. http://servername/NorrevikWebService)";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControlMain.Controls.Add(this.tabPageExport);
            this.tabControlMain.Controls.Add(this.tabPageImport);
            this.tabControlMain.Controls.Add(this.tabPageOtherOperations);
            this.tabControlMain.Controls.Add(this.tabPageCustom);
            this.tabControlMain.Controls.Add(this.tabPageSettings);
            this.tabControlMain.Location = new System.Drawing.Point(16, 217);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(733, 338);
            this.tabControlMain.TabIndex = 5;
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);
            // 
            // tabPageExport
            // 
            this.tabPageExport.BackColor = System.Drawing.Color.Transparent;
            this.tabPageExport.Controls.Add(this.panelExportConfigDomain);
            this.tabPageExport.Controls.Add(this.panel4);
            this.tabPageExport.Controls.Add(this.checkBoxSaveWorkflow);
            this.tabPageExport.Controls.Add(this.checkBoxSaveTaxonomy);
            this.tabPageExport.Controls.Add(this.checkBoxSaveMapping);
            this.tabPageExport.Controls.Add(this.checkBoxSaveDocuments);
            this.tabPageExport.Controls.Add(this.label7);
            this.tabPageExport.Controls.Add(this.panelExportConfig);
            this.tabPageExport.Controls.Add(this.label6);
            this.tabPageExport.Location = new System.Drawing.Point(4, 22);
            this.tabPageExport.Name = "tabPageExport";
            this.tabPageExport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExport.Size = new System.Drawing.Size(725, 312);
            this.tabPageExport.TabIndex = 0;
            this.tabPageExport.Text = "Export";
            this.tabPageExport.UseVisualStyleBackColor = true;
            // 
            // panelExportConfigDomain
            // 
            this.panelExportConfigDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelExportConfigDomain.Controls.Add(this.comboBoxDomains);
            this.panelExportConfigDomain.Controls.Add(this.label26);
            this.panelExportConfigDomain.Location = new System.Drawing.Point(11, 28);
            this.panelExportConfigDomain.Name = "panelExportConfigDomain";
            this.panelExportConfigDomain.Size = new System.Drawing.Size(708, 40);
            this.panelExportConfigDomain.TabIndex = 11;
            // 
            // comboBoxDomains
            // 
            this.comboBoxDomains.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDomains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDomains.FormattingEnabled = true;
            this.comboBoxDomains.Location = new System.Drawing.Point(141, 10);
            this.comboBoxDomains.Name = "comboBoxDomains";
            this.comboBoxDomains.Size = new System.Drawing.Size(564, 21);
            this.comboBoxDomains.TabIndex = 4;
            this.comboBoxDomains.SelectedIndexChanged += new System.EventHandler(this.comboBoxDomains_SelectedIndexChanged);
            // 
            // label26
            // 
            this.label26.BackColor = System.Drawing.Color.MistyRose;
            this.label26.Dock = System.Windows.Forms.DockStyle.Left;
            this.label26.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label26.Location = new System.Drawing.Point(0, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(135, 40);
            this.label26.TabIndex = 3;
            this.label26.Text = "Do&main";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4
            // 
            this.panel4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel4.Controls.Add(this.buttonSelectedExportPath);
            this.panel4.Controls.Add(this.buttonBrowse);
            this.panel4.Controls.Add(this.textBoxExportPath);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Location = new System.Drawing.Point(11, 266);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(705, 40);
            this.panel4.TabIndex = 6;
            // 
            // buttonSelectedExportPath
            // 
            this.buttonSelectedExportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSelectedExportPath.Location = new System.Drawing.Point(627, 9);
            this.buttonSelectedExportPath.Name = "buttonSelectedExportPath";
            this.buttonSelectedExportPath.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectedExportPath.TabIndex = 6;
            this.buttonSelectedExportPath.Text = "&Select";
            this.buttonSelectedExportPath.UseVisualStyleBackColor = true;
            this.buttonSelectedExportPath.Click += new System.EventHandler(this.buttonSelectedExportPath_Click);
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonBrowse.Location = new System.Drawing.Point(900, 9);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "Select";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            // 
            // textBoxExportPath
            // 
            this.textBoxExportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxExportPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "ExportPath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxExportPath.Location = new System.Drawing.Point(141, 11);
            this.textBoxExportPath.Name = "textBoxExportPath";
            this.textBoxExportPath.Size = new System.Drawing.Size(467, 20);
            this.textBoxExportPath.TabIndex = 4;
            this.textBoxExportPath.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.ExportPath;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.MistyRose;
            this.label9.Dock = System.Windows.Forms.DockStyle.Left;
            this.label9.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label9.Location = new System.Drawing.Point(0, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(135, 40);
            this.label9.TabIndex = 3;
            this.label9.Text = "E&xport path";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxSaveWorkflow
            // 
            this.checkBoxSaveWorkflow.AutoSize = true;
            this.checkBoxSaveWorkflow.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSaveWorkflow.Location = new System.Drawing.Point(11, 232);
            this.checkBoxSaveWorkflow.Name = "checkBoxSaveWorkflow";
            this.checkBoxSaveWorkflow.Size = new System.Drawing.Size(176, 20);
            this.checkBoxSaveWorkflow.TabIndex = 10;
            this.checkBoxSaveWorkflow.Text = "&Workflow (qForm only)";
            this.checkBoxSaveWorkflow.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveTaxonomy
            // 
            this.checkBoxSaveTaxonomy.AutoSize = true;
            this.checkBoxSaveTaxonomy.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSaveTaxonomy.Location = new System.Drawing.Point(11, 206);
            this.checkBoxSaveTaxonomy.Name = "checkBoxSaveTaxonomy";
            this.checkBoxSaveTaxonomy.Size = new System.Drawing.Size(94, 20);
            this.checkBoxSaveTaxonomy.TabIndex = 9;
            this.checkBoxSaveTaxonomy.Text = "&Taxonomy";
            this.checkBoxSaveTaxonomy.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveMapping
            // 
            this.checkBoxSaveMapping.AutoSize = true;
            this.checkBoxSaveMapping.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSaveMapping.Location = new System.Drawing.Point(11, 178);
            this.checkBoxSaveMapping.Name = "checkBoxSaveMapping";
            this.checkBoxSaveMapping.Size = new System.Drawing.Size(337, 20);
            this.checkBoxSaveMapping.TabIndex = 8;
            this.checkBoxSaveMapping.Text = "Configuration (&Permissions, Database Mapping)";
            this.checkBoxSaveMapping.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveDocuments
            // 
            this.checkBoxSaveDocuments.AutoSize = true;
            this.checkBoxSaveDocuments.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxSaveDocuments.Location = new System.Drawing.Point(11, 151);
            this.checkBoxSaveDocuments.Name = "checkBoxSaveDocuments";
            this.checkBoxSaveDocuments.Size = new System.Drawing.Size(100, 20);
            this.checkBoxSaveDocuments.TabIndex = 7;
            this.checkBoxSaveDocuments.Text = "&Documents";
            this.checkBoxSaveDocuments.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label7.Location = new System.Drawing.Point(8, 128);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(127, 16);
            this.label7.TabIndex = 6;
            this.label7.Text = "Items to export:";
            // 
            // panelExportConfig
            // 
            this.panelExportConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelExportConfig.Controls.Add(this.comboBoxDocTypes);
            this.panelExportConfig.Controls.Add(this.label8);
            this.panelExportConfig.Location = new System.Drawing.Point(11, 74);
            this.panelExportConfig.Name = "panelExportConfig";
            this.panelExportConfig.Size = new System.Drawing.Size(708, 40);
            this.panelExportConfig.TabIndex = 5;
            // 
            // comboBoxDocTypes
            // 
            this.comboBoxDocTypes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDocTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocTypes.FormattingEnabled = true;
            this.comboBoxDocTypes.Location = new System.Drawing.Point(141, 10);
            this.comboBoxDocTypes.Name = "comboBoxDocTypes";
            this.comboBoxDocTypes.Size = new System.Drawing.Size(564, 21);
            this.comboBoxDocTypes.TabIndex = 4;
            this.comboBoxDocTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxDocTypes_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.MistyRose;
            this.label8.Dock = System.Windows.Forms.DockStyle.Left;
            this.label8.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(135, 40);
            this.label8.TabIndex = 3;
            this.label8.Text = "Con&figuration";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(8, 7);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 18);
            this.label6.TabIndex = 0;
            this.label6.Text = "Export";
            // 
            // tabPageImport
            // 
            this.tabPageImport.Controls.Add(this.panelImportConfigDomain);
            this.tabPageImport.Controls.Add(this.panel7);
            this.tabPageImport.Controls.Add(this.panelImportPath);
            this.tabPageImport.Controls.Add(this.checkBoxImportWorkflow);
            this.tabPageImport.Controls.Add(this.checkBoxImportTaxonomy);
            this.tabPageImport.Controls.Add(this.checkBoxImportMapping);
            this.tabPageImport.Controls.Add(this.checkBoxImportDocuments);
            this.tabPageImport.Controls.Add(this.label12);
            this.tabPageImport.Controls.Add(this.panelImportConfig);
            this.tabPageImport.Controls.Add(this.label14);
            this.tabPageImport.Location = new System.Drawing.Point(4, 22);
            this.tabPageImport.Name = "tabPageImport";
            this.tabPageImport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImport.Size = new System.Drawing.Size(725, 312);
            this.tabPageImport.TabIndex = 1;
            this.tabPageImport.Text = "Import";
            this.tabPageImport.UseVisualStyleBackColor = true;
            // 
            // panelImportConfigDomain
            // 
            this.panelImportConfigDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelImportConfigDomain.Controls.Add(this.comboBoxDomainsImportTab);
            this.panelImportConfigDomain.Controls.Add(this.label25);
            this.panelImportConfigDomain.Location = new System.Drawing.Point(11, 85);
            this.panelImportConfigDomain.Name = "panelImportConfigDomain";
            this.panelImportConfigDomain.Size = new System.Drawing.Size(708, 40);
            this.panelImportConfigDomain.TabIndex = 23;
            // 
            // comboBoxDomainsImportTab
            // 
            this.comboBoxDomainsImportTab.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDomainsImportTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDomainsImportTab.FormattingEnabled = true;
            this.comboBoxDomainsImportTab.Location = new System.Drawing.Point(141, 10);
            this.comboBoxDomainsImportTab.Name = "comboBoxDomainsImportTab";
            this.comboBoxDomainsImportTab.Size = new System.Drawing.Size(470, 21);
            this.comboBoxDomainsImportTab.TabIndex = 4;
            this.comboBoxDomainsImportTab.SelectedIndexChanged += new System.EventHandler(this.comboBoxDomainsImportTab_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.MistyRose;
            this.label25.Dock = System.Windows.Forms.DockStyle.Left;
            this.label25.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label25.Location = new System.Drawing.Point(0, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(135, 40);
            this.label25.TabIndex = 3;
            this.label25.Text = "Do&main";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel7
            // 
            this.panel7.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.panel7.Controls.Add(this.textBoxInitialCatalog);
            this.panel7.Controls.Add(this.label15);
            this.panel7.Controls.Add(this.textBoxDatabaseServer);
            this.panel7.Controls.Add(this.label16);
            this.panel7.Location = new System.Drawing.Point(369, 190);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(347, 98);
            this.panel7.TabIndex = 22;
            // 
            // textBoxInitialCatalog
            // 
            this.textBoxInitialCatalog.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "InitialCatalog", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxInitialCatalog.Location = new System.Drawing.Point(154, 51);
            this.textBoxInitialCatalog.Name = "textBoxInitialCatalog";
            this.textBoxInitialCatalog.Size = new System.Drawing.Size(190, 20);
            this.textBoxInitialCatalog.TabIndex = 22;
            this.textBoxInitialCatalog.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.InitialCatalog;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label15.Location = new System.Drawing.Point(12, 20);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(122, 16);
            this.label15.TabIndex = 19;
            this.label15.Text = "Databas&e server:";
            // 
            // textBoxDatabaseServer
            // 
            this.textBoxDatabaseServer.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "DatabaseServer", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxDatabaseServer.Location = new System.Drawing.Point(154, 16);
            this.textBoxDatabaseServer.Name = "textBoxDatabaseServer";
            this.textBoxDatabaseServer.Size = new System.Drawing.Size(190, 20);
            this.textBoxDatabaseServer.TabIndex = 21;
            this.textBoxDatabaseServer.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.DatabaseServer;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label16.Location = new System.Drawing.Point(12, 54);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(104, 16);
            this.label16.TabIndex = 20;
            this.label16.Text = "&Initial catalog:";
            // 
            // panelImportPath
            // 
            this.panelImportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelImportPath.Controls.Add(this.buttonSelectImportPath);
            this.panelImportPath.Controls.Add(this.button2);
            this.panelImportPath.Controls.Add(this.textBoxImportPath);
            this.panelImportPath.Controls.Add(this.label11);
            this.panelImportPath.Location = new System.Drawing.Point(11, 39);
            this.panelImportPath.Name = "panelImportPath";
            this.panelImportPath.Size = new System.Drawing.Size(708, 40);
            this.panelImportPath.TabIndex = 14;
            // 
            // buttonSelectImportPath
            // 
            this.buttonSelectImportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSelectImportPath.Location = new System.Drawing.Point(630, 9);
            this.buttonSelectImportPath.Name = "buttonSelectImportPath";
            this.buttonSelectImportPath.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectImportPath.TabIndex = 6;
            this.buttonSelectImportPath.Text = "&Select";
            this.buttonSelectImportPath.UseVisualStyleBackColor = true;
            this.buttonSelectImportPath.Click += new System.EventHandler(this.buttonSelectImportPath_Click);
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button2.Location = new System.Drawing.Point(903, 9);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Select";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // textBoxImportPath
            // 
            this.textBoxImportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxImportPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "ExportPath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxImportPath.Location = new System.Drawing.Point(141, 11);
            this.textBoxImportPath.Name = "textBoxImportPath";
            this.textBoxImportPath.Size = new System.Drawing.Size(470, 20);
            this.textBoxImportPath.TabIndex = 4;
            this.textBoxImportPath.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.ExportPath;
            this.textBoxImportPath.TextChanged += new System.EventHandler(this.textBoxImportPath_TextChanged);
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.MistyRose;
            this.label11.Dock = System.Windows.Forms.DockStyle.Left;
            this.label11.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label11.Location = new System.Drawing.Point(0, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(135, 40);
            this.label11.TabIndex = 3;
            this.label11.Text = "E&xport path";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxImportWorkflow
            // 
            this.checkBoxImportWorkflow.AutoSize = true;
            this.checkBoxImportWorkflow.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxImportWorkflow.Location = new System.Drawing.Point(11, 279);
            this.checkBoxImportWorkflow.Name = "checkBoxImportWorkflow";
            this.checkBoxImportWorkflow.Size = new System.Drawing.Size(176, 20);
            this.checkBoxImportWorkflow.TabIndex = 18;
            this.checkBoxImportWorkflow.Text = "&Workflow (qForm only)";
            this.checkBoxImportWorkflow.UseVisualStyleBackColor = true;
            // 
            // checkBoxImportTaxonomy
            // 
            this.checkBoxImportTaxonomy.AutoSize = true;
            this.checkBoxImportTaxonomy.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxImportTaxonomy.Location = new System.Drawing.Point(11, 253);
            this.checkBoxImportTaxonomy.Name = "checkBoxImportTaxonomy";
            this.checkBoxImportTaxonomy.Size = new System.Drawing.Size(94, 20);
            this.checkBoxImportTaxonomy.TabIndex = 17;
            this.checkBoxImportTaxonomy.Text = "&Taxonomy";
            this.checkBoxImportTaxonomy.UseVisualStyleBackColor = true;
            // 
            // checkBoxImportMapping
            // 
            this.checkBoxImportMapping.AutoSize = true;
            this.checkBoxImportMapping.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxImportMapping.Location = new System.Drawing.Point(11, 227);
            this.checkBoxImportMapping.Name = "checkBoxImportMapping";
            this.checkBoxImportMapping.Size = new System.Drawing.Size(337, 20);
            this.checkBoxImportMapping.TabIndex = 16;
            this.checkBoxImportMapping.Text = "Configuration (&Permissions, Database Mapping)";
            this.checkBoxImportMapping.UseVisualStyleBackColor = true;
            // 
            // checkBoxImportDocuments
            // 
            this.checkBoxImportDocuments.AutoSize = true;
            this.checkBoxImportDocuments.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxImportDocuments.Location = new System.Drawing.Point(11, 201);
            this.checkBoxImportDocuments.Name = "checkBoxImportDocuments";
            this.checkBoxImportDocuments.Size = new System.Drawing.Size(100, 20);
            this.checkBoxImportDocuments.TabIndex = 15;
            this.checkBoxImportDocuments.Text = "&Documents";
            this.checkBoxImportDocuments.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label12.Location = new System.Drawing.Point(8, 181);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(127, 16);
            this.label12.TabIndex = 13;
            this.label12.Text = "Items to import:";
            // 
            // panelImportConfig
            // 
            this.panelImportConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelImportConfig.Controls.Add(this.buttonLoadImportedConfigurations);
            this.panelImportConfig.Controls.Add(this.comboBoxLocalConfigurations);
            this.panelImportConfig.Controls.Add(this.label13);
            this.panelImportConfig.Location = new System.Drawing.Point(11, 132);
            this.panelImportConfig.Name = "panelImportConfig";
            this.panelImportConfig.Size = new System.Drawing.Size(708, 40);
            this.panelImportConfig.TabIndex = 12;
            // 
            // buttonLoadImportedConfigurations
            // 
            this.buttonLoadImportedConfigurations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoadImportedConfigurations.Location = new System.Drawing.Point(627, 9);
            this.buttonLoadImportedConfigurations.Name = "buttonLoadImportedConfigurations";
            this.buttonLoadImportedConfigurations.Size = new System.Drawing.Size(75, 23);
            this.buttonLoadImportedConfigurations.TabIndex = 7;
            this.buttonLoadImportedConfigurations.Text = "&Load";
            this.buttonLoadImportedConfigurations.UseVisualStyleBackColor = true;
            this.buttonLoadImportedConfigurations.Click += new System.EventHandler(this.buttonLoadImportedConfigurations_Click);
            // 
            // comboBoxLocalConfigurations
            // 
            this.comboBoxLocalConfigurations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxLocalConfigurations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLocalConfigurations.FormattingEnabled = true;
            this.comboBoxLocalConfigurations.Location = new System.Drawing.Point(141, 10);
            this.comboBoxLocalConfigurations.Name = "comboBoxLocalConfigurations";
            this.comboBoxLocalConfigurations.Size = new System.Drawing.Size(470, 21);
            this.comboBoxLocalConfigurations.TabIndex = 4;
            this.comboBoxLocalConfigurations.SelectedIndexChanged += new System.EventHandler(this.comboBoxLocalConfigurations_SelectedIndexChanged);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.MistyRose;
            this.label13.Dock = System.Windows.Forms.DockStyle.Left;
            this.label13.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label13.Location = new System.Drawing.Point(0, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(135, 40);
            this.label13.TabIndex = 3;
            this.label13.Text = "Con&figuration";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(7, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(69, 18);
            this.label14.TabIndex = 11;
            this.label14.Text = "Import";
            // 
            // tabPageOtherOperations
            // 
            this.tabPageOtherOperations.Controls.Add(this.panelImportDomain);
            this.tabPageOtherOperations.Controls.Add(this.panelDomainExportPath);
            this.tabPageOtherOperations.Controls.Add(this.panelTargetConfig);
            this.tabPageOtherOperations.Controls.Add(this.panelOtherOpsOperation);
            this.tabPageOtherOperations.Controls.Add(this.panelOtherOpsDomain);
            this.tabPageOtherOperations.Controls.Add(this.panelOtherOpsDoctype);
            this.tabPageOtherOperations.Location = new System.Drawing.Point(4, 22);
            this.tabPageOtherOperations.Name = "tabPageOtherOperations";
            this.tabPageOtherOperations.Size = new System.Drawing.Size(725, 312);
            this.tabPageOtherOperations.TabIndex = 4;
            this.tabPageOtherOperations.Text = "Other Operations";
            this.tabPageOtherOperations.UseVisualStyleBackColor = true;
            // 
            // panelImportDomain
            // 
            this.panelImportDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelImportDomain.Controls.Add(this.buttonRefreshImportDomains);
            this.panelImportDomain.Controls.Add(this.comboBoxImportDomains);
            this.panelImportDomain.Controls.Add(this.label24);
            this.panelImportDomain.Location = new System.Drawing.Point(8, 228);
            this.panelImportDomain.Name = "panelImportDomain";
            this.panelImportDomain.Size = new System.Drawing.Size(708, 40);
            this.panelImportDomain.TabIndex = 14;
            this.panelImportDomain.Visible = false;
            // 
            // buttonRefreshImportDomains
            // 
            this.buttonRefreshImportDomains.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRefreshImportDomains.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRefreshImportDomains.Font = new System.Drawing.Font("Webdings", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.buttonRefreshImportDomains.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonRefreshImportDomains.Location = new System.Drawing.Point(652, 9);
            this.buttonRefreshImportDomains.Margin = new System.Windows.Forms.Padding(0);
            this.buttonRefreshImportDomains.Name = "buttonRefreshImportDomains";
            this.buttonRefreshImportDomains.Size = new System.Drawing.Size(53, 23);
            this.buttonRefreshImportDomains.TabIndex = 5;
            this.buttonRefreshImportDomains.Text = "q";
            this.buttonRefreshImportDomains.UseVisualStyleBackColor = true;
            this.buttonRefreshImportDomains.Click += new System.EventHandler(this.buttonRefreshImportDomains_Click);
            // 
            // comboBoxImportDomains
            // 
            this.comboBoxImportDomains.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxImportDomains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImportDomains.FormattingEnabled = true;
            this.comboBoxImportDomains.Location = new System.Drawing.Point(141, 10);
            this.comboBoxImportDomains.Name = "comboBoxImportDomains";
            this.comboBoxImportDomains.Size = new System.Drawing.Size(505, 21);
            this.comboBoxImportDomains.TabIndex = 4;
            this.comboBoxImportDomains.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportDomains_SelectedIndexChanged);
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.MistyRose;
            this.label24.Dock = System.Windows.Forms.DockStyle.Left;
            this.label24.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label24.Location = new System.Drawing.Point(0, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(135, 40);
            this.label24.TabIndex = 3;
            this.label24.Text = "Domain to Import";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDomainExportPath
            // 
            this.panelDomainExportPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelDomainExportPath.Controls.Add(this.buttonExportDomainBrowse);
            this.panelDomainExportPath.Controls.Add(this.textBoxExportDomain);
            this.panelDomainExportPath.Controls.Add(this.labelExportImportDomain);
            this.panelDomainExportPath.Location = new System.Drawing.Point(8, 182);
            this.panelDomainExportPath.Name = "panelDomainExportPath";
            this.panelDomainExportPath.Size = new System.Drawing.Size(708, 40);
            this.panelDomainExportPath.TabIndex = 13;
            this.panelDomainExportPath.Visible = false;
            // 
            // buttonExportDomainBrowse
            // 
            this.buttonExportDomainBrowse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonExportDomainBrowse.Location = new System.Drawing.Point(620, 9);
            this.buttonExportDomainBrowse.Name = "buttonExportDomainBrowse";
            this.buttonExportDomainBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonExportDomainBrowse.TabIndex = 5;
            this.buttonExportDomainBrowse.Text = "Browse...";
            this.buttonExportDomainBrowse.UseVisualStyleBackColor = true;
            this.buttonExportDomainBrowse.Click += new System.EventHandler(this.buttonExportDomainBrowse_Click);
            // 
            // textBoxExportDomain
            // 
            this.textBoxExportDomain.Location = new System.Drawing.Point(141, 10);
            this.textBoxExportDomain.Name = "textBoxExportDomain";
            this.textBoxExportDomain.Size = new System.Drawing.Size(473, 20);
            this.textBoxExportDomain.TabIndex = 4;
            this.textBoxExportDomain.TextChanged += new System.EventHandler(this.textBoxExportDomain_TextChanged);
            // 
            // labelExportImportDomain
            // 
            this.labelExportImportDomain.BackColor = System.Drawing.Color.MistyRose;
            this.labelExportImportDomain.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelExportImportDomain.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelExportImportDomain.Location = new System.Drawing.Point(0, 0);
            this.labelExportImportDomain.Name = "labelExportImportDomain";
            this.labelExportImportDomain.Size = new System.Drawing.Size(135, 40);
            this.labelExportImportDomain.TabIndex = 3;
            this.labelExportImportDomain.Text = "Export Path";
            this.labelExportImportDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTargetConfig
            // 
            this.panelTargetConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelTargetConfig.Controls.Add(this.comboBoxTargetDocTypesOtherTab);
            this.panelTargetConfig.Controls.Add(this.label27);
            this.panelTargetConfig.Location = new System.Drawing.Point(8, 136);
            this.panelTargetConfig.Name = "panelTargetConfig";
            this.panelTargetConfig.Size = new System.Drawing.Size(708, 40);
            this.panelTargetConfig.TabIndex = 11;
            this.panelTargetConfig.Visible = false;
            // 
            // comboBoxTargetDocTypesOtherTab
            // 
            this.comboBoxTargetDocTypesOtherTab.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxTargetDocTypesOtherTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTargetDocTypesOtherTab.Enabled = false;
            this.comboBoxTargetDocTypesOtherTab.FormattingEnabled = true;
            this.comboBoxTargetDocTypesOtherTab.Location = new System.Drawing.Point(141, 10);
            this.comboBoxTargetDocTypesOtherTab.Name = "comboBoxTargetDocTypesOtherTab";
            this.comboBoxTargetDocTypesOtherTab.Size = new System.Drawing.Size(564, 21);
            this.comboBoxTargetDocTypesOtherTab.TabIndex = 4;
            this.comboBoxTargetDocTypesOtherTab.SelectedIndexChanged += new System.EventHandler(this.comboBoxTargetDocTypesOtherTab_SelectedIndexChanged);
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.MistyRose;
            this.label27.Dock = System.Windows.Forms.DockStyle.Left;
            this.label27.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label27.Location = new System.Drawing.Point(0, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(135, 40);
            this.label27.TabIndex = 3;
            this.label27.Text = "&Target Configuration";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOtherOpsOperation
            // 
            this.panelOtherOpsOperation.Controls.Add(this.radioButtonImportDomain);
            this.panelOtherOpsOperation.Controls.Add(this.radioButtonExportDomain);
            this.panelOtherOpsOperation.Controls.Add(this.radioButtonBulkTransform);
            this.panelOtherOpsOperation.Controls.Add(this.radioButtonReshred);
            this.panelOtherOpsOperation.Location = new System.Drawing.Point(11, 3);
            this.panelOtherOpsOperation.Name = "panelOtherOpsOperation";
            this.panelOtherOpsOperation.Size = new System.Drawing.Size(705, 33);
            this.panelOtherOpsOperation.TabIndex = 10;
            // 
            // radioButtonImportDomain
            // 
            this.radioButtonImportDomain.AutoSize = true;
            this.radioButtonImportDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonImportDomain.Location = new System.Drawing.Point(554, 7);
            this.radioButtonImportDomain.Name = "radioButtonImportDomain";
            this.radioButtonImportDomain.Size = new System.Drawing.Size(137, 22);
            this.radioButtonImportDomain.TabIndex = 11;
            this.radioButtonImportDomain.TabStop = true;
            this.radioButtonImportDomain.Text = "Import Domain";
            this.radioButtonImportDomain.UseVisualStyleBackColor = true;
            this.radioButtonImportDomain.CheckedChanged += new System.EventHandler(this.otherTabRadioButton_CheckedChanged);
            // 
            // radioButtonExportDomain
            // 
            this.radioButtonExportDomain.AutoSize = true;
            this.radioButtonExportDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonExportDomain.Location = new System.Drawing.Point(411, 7);
            this.radioButtonExportDomain.Name = "radioButtonExportDomain";
            this.radioButtonExportDomain.Size = new System.Drawing.Size(138, 22);
            this.radioButtonExportDomain.TabIndex = 10;
            this.radioButtonExportDomain.TabStop = true;
            this.radioButtonExportDomain.Text = "Export Domain";
            this.radioButtonExportDomain.UseVisualStyleBackColor = true;
            this.radioButtonExportDomain.CheckedChanged += new System.EventHandler(this.otherTabRadioButton_CheckedChanged);
            // 
            // radioButtonBulkTransform
            // 
            this.radioButtonBulkTransform.AutoSize = true;
            this.radioButtonBulkTransform.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonBulkTransform.Location = new System.Drawing.Point(208, 7);
            this.radioButtonBulkTransform.Name = "radioButtonBulkTransform";
            this.radioButtonBulkTransform.Size = new System.Drawing.Size(197, 22);
            this.radioButtonBulkTransform.TabIndex = 9;
            this.radioButtonBulkTransform.TabStop = true;
            this.radioButtonBulkTransform.Text = "Transform and Migrate";
            this.radioButtonBulkTransform.UseVisualStyleBackColor = true;
            this.radioButtonBulkTransform.CheckedChanged += new System.EventHandler(this.otherTabRadioButton_CheckedChanged);
            // 
            // radioButtonReshred
            // 
            this.radioButtonReshred.AutoSize = true;
            this.radioButtonReshred.Checked = true;
            this.radioButtonReshred.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonReshred.Location = new System.Drawing.Point(3, 7);
            this.radioButtonReshred.Name = "radioButtonReshred";
            this.radioButtonReshred.Size = new System.Drawing.Size(199, 22);
            this.radioButtonReshred.TabIndex = 8;
            this.radioButtonReshred.TabStop = true;
            this.radioButtonReshred.Text = "Reshred all documents";
            this.radioButtonReshred.UseVisualStyleBackColor = true;
            this.radioButtonReshred.CheckedChanged += new System.EventHandler(this.otherTabRadioButton_CheckedChanged);
            // 
            // panelOtherOpsDomain
            // 
            this.panelOtherOpsDomain.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelOtherOpsDomain.Controls.Add(this.comboBoxDomainsOtherTab);
            this.panelOtherOpsDomain.Controls.Add(this.labelOtherOpsDomain);
            this.panelOtherOpsDomain.Location = new System.Drawing.Point(8, 42);
            this.panelOtherOpsDomain.Name = "panelOtherOpsDomain";
            this.panelOtherOpsDomain.Size = new System.Drawing.Size(708, 40);
            this.panelOtherOpsDomain.TabIndex = 9;
            // 
            // comboBoxDomainsOtherTab
            // 
            this.comboBoxDomainsOtherTab.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDomainsOtherTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDomainsOtherTab.FormattingEnabled = true;
            this.comboBoxDomainsOtherTab.Location = new System.Drawing.Point(141, 10);
            this.comboBoxDomainsOtherTab.Name = "comboBoxDomainsOtherTab";
            this.comboBoxDomainsOtherTab.Size = new System.Drawing.Size(564, 21);
            this.comboBoxDomainsOtherTab.TabIndex = 4;
            this.comboBoxDomainsOtherTab.SelectedIndexChanged += new System.EventHandler(this.comboBoxDomainsOtherTab_SelectedIndexChanged);
            // 
            // labelOtherOpsDomain
            // 
            this.labelOtherOpsDomain.BackColor = System.Drawing.Color.MistyRose;
            this.labelOtherOpsDomain.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelOtherOpsDomain.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOtherOpsDomain.Location = new System.Drawing.Point(0, 0);
            this.labelOtherOpsDomain.Name = "labelOtherOpsDomain";
            this.labelOtherOpsDomain.Size = new System.Drawing.Size(135, 40);
            this.labelOtherOpsDomain.TabIndex = 3;
            this.labelOtherOpsDomain.Text = "Do&main";
            this.labelOtherOpsDomain.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelOtherOpsDoctype
            // 
            this.panelOtherOpsDoctype.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panelOtherOpsDoctype.Controls.Add(this.comboBoxDocTypesOtherTab);
            this.panelOtherOpsDoctype.Controls.Add(this.label23);
            this.panelOtherOpsDoctype.Location = new System.Drawing.Point(8, 88);
            this.panelOtherOpsDoctype.Name = "panelOtherOpsDoctype";
            this.panelOtherOpsDoctype.Size = new System.Drawing.Size(708, 40);
            this.panelOtherOpsDoctype.TabIndex = 6;
            // 
            // comboBoxDocTypesOtherTab
            // 
            this.comboBoxDocTypesOtherTab.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxDocTypesOtherTab.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocTypesOtherTab.FormattingEnabled = true;
            this.comboBoxDocTypesOtherTab.Location = new System.Drawing.Point(141, 10);
            this.comboBoxDocTypesOtherTab.Name = "comboBoxDocTypesOtherTab";
            this.comboBoxDocTypesOtherTab.Size = new System.Drawing.Size(564, 21);
            this.comboBoxDocTypesOtherTab.TabIndex = 4;
            this.comboBoxDocTypesOtherTab.SelectedIndexChanged += new System.EventHandler(this.comboBoxDocTypesOtherTab_SelectedIndexChanged);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.MistyRose;
            this.label23.Dock = System.Windows.Forms.DockStyle.Left;
            this.label23.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label23.Location = new System.Drawing.Point(0, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(135, 40);
            this.label23.TabIndex = 3;
            this.label23.Text = "Con&figuration";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPageCustom
            // 
            this.tabPageCustom.Controls.Add(this.buttonSaveVariables);
            this.tabPageCustom.Controls.Add(this.checkBoxReuseResults);
            this.tabPageCustom.Controls.Add(this.listBoxScenarioRuns);
            this.tabPageCustom.Controls.Add(this.label20);
            this.tabPageCustom.Controls.Add(this.dataGridViewScenarioVariables);
            this.tabPageCustom.Controls.Add(this.label19);
            this.tabPageCustom.Controls.Add(this.buttonLoadScenario);
            this.tabPageCustom.Controls.Add(this.label18);
            this.tabPageCustom.Controls.Add(this.label17);
            this.tabPageCustom.Controls.Add(this.comboBoxScenarioPath);
            this.tabPageCustom.Location = new System.Drawing.Point(4, 22);
            this.tabPageCustom.Name = "tabPageCustom";
            this.tabPageCustom.Size = new System.Drawing.Size(725, 312);
            this.tabPageCustom.TabIndex = 3;
            this.tabPageCustom.Text = "Custom";
            this.tabPageCustom.UseVisualStyleBackColor = true;
            // 
            // buttonSaveVariables
            // 
            this.buttonSaveVariables.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSaveVariables.Location = new System.Drawing.Point(617, 75);
            this.buttonSaveVariables.Name = "buttonSaveVariables";
            this.buttonSaveVariables.Size = new System.Drawing.Size(99, 23);
            this.buttonSaveVariables.TabIndex = 27;
            this.buttonSaveVariables.Text = "&Save variables";
            this.buttonSaveVariables.UseVisualStyleBackColor = true;
            this.buttonSaveVariables.Click += new System.EventHandler(this.buttonSaveVariables_Click);
            // 
            // checkBoxReuseResults
            // 
            this.checkBoxReuseResults.AutoSize = true;
            this.checkBoxReuseResults.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxReuseResults.Location = new System.Drawing.Point(454, 12);
            this.checkBoxReuseResults.Name = "checkBoxReuseResults";
            this.checkBoxReuseResults.Size = new System.Drawing.Size(262, 20);
            this.checkBoxReuseResults.TabIndex = 26;
            this.checkBoxReuseResults.Text = "&Reuse previous results (for resume)";
            this.checkBoxReuseResults.UseVisualStyleBackColor = true;
            // 
            // listBoxScenarioRuns
            // 
            this.listBoxScenarioRuns.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listBoxScenarioRuns.FormattingEnabled = true;
            this.listBoxScenarioRuns.Location = new System.Drawing.Point(13, 102);
            this.listBoxScenarioRuns.Name = "listBoxScenarioRuns";
            this.listBoxScenarioRuns.Size = new System.Drawing.Size(276, 199);
            this.listBoxScenarioRuns.TabIndex = 25;
            this.listBoxScenarioRuns.SelectedIndexChanged += new System.EventHandler(this.listBoxScenarioRuns_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label20.Location = new System.Drawing.Point(10, 82);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(104, 16);
            this.label20.TabIndex = 24;
            this.label20.Text = "Scenario runs:";
            // 
            // dataGridViewScenarioVariables
            // 
            this.dataGridViewScenarioVariables.AllowUserToAddRows = false;
            this.dataGridViewScenarioVariables.AllowUserToDeleteRows = false;
            this.dataGridViewScenarioVariables.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridViewScenarioVariables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewScenarioVariables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Variable,
            this.Value});
            this.dataGridViewScenarioVariables.Location = new System.Drawing.Point(295, 102);
            this.dataGridViewScenarioVariables.Name = "dataGridViewScenarioVariables";
            this.dataGridViewScenarioVariables.Size = new System.Drawing.Size(421, 200);
            this.dataGridViewScenarioVariables.TabIndex = 23;
            // 
            // Variable
            // 
            this.Variable.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Variable.HeaderText = "Variable";
            this.Variable.Name = "Variable";
            this.Variable.ReadOnly = true;
            this.Variable.Width = 70;
            // 
            // Value
            // 
            this.Value.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Value.HeaderText = "Value";
            this.Value.Name = "Value";
            this.Value.Width = 59;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label19.Location = new System.Drawing.Point(292, 82);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(134, 16);
            this.label19.TabIndex = 22;
            this.label19.Text = "Scenario variables:";
            // 
            // buttonLoadScenario
            // 
            this.buttonLoadScenario.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonLoadScenario.Location = new System.Drawing.Point(641, 35);
            this.buttonLoadScenario.Name = "buttonLoadScenario";
            this.buttonLoadScenario.Size = new System.Drawing.Size(75, 23);
            this.buttonLoadScenario.TabIndex = 21;
            this.buttonLoadScenario.Text = "&Load";
            this.buttonLoadScenario.UseVisualStyleBackColor = true;
            this.buttonLoadScenario.Click += new System.EventHandler(this.buttonLoadScenario_Click);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label18.Location = new System.Drawing.Point(10, 38);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(106, 16);
            this.label18.TabIndex = 20;
            this.label18.Text = "Scenario path:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(5, 11);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(153, 18);
            this.label17.TabIndex = 1;
            this.label17.Text = "Custom scenario";
            // 
            // comboBoxScenarioPath
            // 
            this.comboBoxScenarioPath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBoxScenarioPath.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "CustomScenarioPath", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBoxScenarioPath.FormattingEnabled = true;
            this.comboBoxScenarioPath.Location = new System.Drawing.Point(122, 37);
            this.comboBoxScenarioPath.Name = "comboBoxScenarioPath";
            this.comboBoxScenarioPath.Size = new System.Drawing.Size(500, 21);
            this.comboBoxScenarioPath.TabIndex = 2;
            this.comboBoxScenarioPath.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.CustomScenarioPath;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.buttonSaveSettings);
            this.tabPageSettings.Controls.Add(this.buttonDumpInternalHTML);
            this.tabPageSettings.Controls.Add(this.label10);
            this.tabPageSettings.Controls.Add(this.textBoxUrlValues);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Size = new System.Drawing.Size(725, 312);
            this.tabPageSettings.TabIndex = 2;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // buttonSaveSettings
            // 
            this.buttonSaveSettings.Location = new System.Drawing.Point(142, 237);
            this.buttonSaveSettings.Name = "buttonSaveSettings";
            this.buttonSaveSettings.Size = new System.Drawing.Size(98, 23);
            this.buttonSaveSettings.TabIndex = 3;
            this.buttonSaveSettings.Text = "&Save Settings";
            this.buttonSaveSettings.UseVisualStyleBackColor = true;
            this.buttonSaveSettings.Click += new System.EventHandler(this.buttonSaveSettings_Click);
            // 
            // buttonDumpInternalHTML
            // 
            this.buttonDumpInternalHTML.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.buttonDumpInternalHTML.Location = new System.Drawing.Point(8, 237);
            this.buttonDumpInternalHTML.Name = "buttonDumpInternalHTML";
            this.buttonDumpInternalHTML.Size = new System.Drawing.Size(124, 23);
            this.buttonDumpInternalHTML.TabIndex = 2;
            this.buttonDumpInternalHTML.Text = "&Dump internal HTML";
            this.buttonDumpInternalHTML.UseVisualStyleBackColor = true;
            this.buttonDumpInternalHTML.Click += new System.EventHandler(this.buttonDumpInternalHTML_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(148, 13);
            this.label10.TabIndex = 0;
            this.label10.Text = "&Values for DBXL Server Root:";
            // 
            // textBoxUrlValues
            // 
            this.textBoxUrlValues.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxUrlValues.DataBindings.Add(new System.Windows.Forms.Binding("Text", global::Norrevik.MigrationTool.UI.Properties.Settings.Default, "URLValues", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.textBoxUrlValues.Location = new System.Drawing.Point(8, 27);
            this.textBoxUrlValues.Multiline = true;
            this.textBoxUrlValues.Name = "textBoxUrlValues";
            this.textBoxUrlValues.Size = new System.Drawing.Size(708, 195);
            this.textBoxUrlValues.TabIndex = 1;
            this.textBoxUrlValues.Text = global::Norrevik.MigrationTool.UI.Properties.Settings.Default.URLValues;
            // 
            // buttonRun
            // 
            this.buttonRun.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonRun.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonRun.Location = new System.Drawing.Point(273, 567);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(75, 23);
            this.buttonRun.TabIndex = 6;
            this.buttonRun.Text = "&Run";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonClearLog
            // 
            this.buttonClearLog.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonClearLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonClearLog.Location = new System.Drawing.Point(389, 567);
            this.buttonClearLog.Name = "buttonClearLog";
            this.buttonClearLog.Size = new System.Drawing.Size(75, 23);
            this.buttonClearLog.TabIndex = 7;
            this.buttonClearLog.Text = "Clear &Log";
            this.buttonClearLog.UseVisualStyleBackColor = true;
            this.buttonClearLog.Click += new System.EventHandler(this.buttonClearLog_Click);
            // 
            // backgroundWorkerDocumentDeployer
            // 
            this.backgroundWorkerDocumentDeployer.WorkerSupportsCancellation = true;
            this.backgroundWorkerDocumentDeployer.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDocumentDeployer_DoWork);
            this.backgroundWorkerDocumentDeployer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDocumentDeployer_RunWorkerCompleted);
            // 
            // comboBox1
            // 
            this.comboBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(141, 10);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(564, 21);
            this.comboBox1.TabIndex = 4;
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.MistyRose;
            this.label22.Dock = System.Windows.Forms.DockStyle.Left;
            this.label22.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label22.Location = new System.Drawing.Point(0, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(135, 40);
            this.label22.TabIndex = 3;
            this.label22.Text = "Con&figuration";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // storeLogs
            // 
            this.storeLogs.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.storeLogs.AutoSize = true;
            this.storeLogs.Location = new System.Drawing.Point(632, 677);
            this.storeLogs.Name = "storeLogs";
            this.storeLogs.Size = new System.Drawing.Size(113, 17);
            this.storeLogs.TabIndex = 8;
            this.storeLogs.Text = "Write Logs to Disk";
            this.storeLogs.UseVisualStyleBackColor = true;
            // 
            // labelVersion
            // 
            this.labelVersion.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(17, 681);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(42, 13);
            this.labelVersion.TabIndex = 9;
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 700);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.storeLogs);
            this.Controls.Add(this.buttonClearLog);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(760, 700);
            this.Name = "MainForm";
            this.Text = "DBXL Migration Tool";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageExport.ResumeLayout(false);
            this.tabPageExport.PerformLayout();
            this.panelExportConfigDomain.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panelExportConfig.ResumeLayout(false);
            this.tabPageImport.ResumeLayout(false);
            this.tabPageImport.PerformLayout();
            this.panelImportConfigDomain.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panelImportPath.ResumeLayout(false);
            this.panelImportPath.PerformLayout();
            this.panelImportConfig.ResumeLayout(false);
            this.tabPageOtherOperations.ResumeLayout(false);
            this.panelImportDomain.ResumeLayout(false);
            this.panelDomainExportPath.ResumeLayout(false);
            this.panelDomainExportPath.PerformLayout();
            this.panelTargetConfig.ResumeLayout(false);
            this.panelOtherOpsOperation.ResumeLayout(false);
            this.panelOtherOpsOperation.PerformLayout();
            this.panelOtherOpsDomain.ResumeLayout(false);
            this.panelOtherOpsDoctype.ResumeLayout(false);
            this.tabPageCustom.ResumeLayout(false);
            this.tabPageCustom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewScenarioVariables)).EndInit();
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageSettings.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageExport;
        private System.Windows.Forms.TabPage tabPageImport;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Panel panelExportConfig;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxDocTypes;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkBoxSaveMapping;
        private System.Windows.Forms.CheckBox checkBoxSaveDocuments;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxSaveWorkflow;
        private System.Windows.Forms.CheckBox checkBoxSaveTaxonomy;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxExportPath;
        private System.Windows.Forms.Button buttonSelectedExportPath;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonClearLog;
        private System.ComponentModel.BackgroundWorker backgroundWorkerDocumentDeployer;
        private System.Windows.Forms.ComboBox comboBoxDbxlUrl;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.TextBox textBoxUrlValues;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogExport;
        private System.Windows.Forms.Button buttonDumpInternalHTML;
        private System.Windows.Forms.Button buttonSaveSettings;
        private System.Windows.Forms.Panel panelImportPath;
        private System.Windows.Forms.Button buttonSelectImportPath;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBoxImportPath;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox checkBoxImportWorkflow;
        private System.Windows.Forms.CheckBox checkBoxImportTaxonomy;
        private System.Windows.Forms.CheckBox checkBoxImportMapping;
        private System.Windows.Forms.CheckBox checkBoxImportDocuments;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Panel panelImportConfig;
        private System.Windows.Forms.Button buttonLoadImportedConfigurations;
        private System.Windows.Forms.ComboBox comboBoxLocalConfigurations;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.TextBox textBoxInitialCatalog;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxDatabaseServer;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TabPage tabPageCustom;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboBoxScenarioPath;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button buttonLoadScenario;
        private System.Windows.Forms.ListBox listBoxScenarioRuns;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.DataGridView dataGridViewScenarioVariables;
        private System.Windows.Forms.DataGridViewTextBoxColumn Variable;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox checkBoxReuseResults;
        private System.Windows.Forms.Button buttonSaveVariables;
        private System.Windows.Forms.TabPage tabPageOtherOperations;
        private System.Windows.Forms.Panel panelOtherOpsDoctype;
        private System.Windows.Forms.ComboBox comboBoxDocTypesOtherTab;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.RadioButton radioButtonReshred;
        private System.Windows.Forms.Panel panelOtherOpsDomain;
        private System.Windows.Forms.ComboBox comboBoxDomainsOtherTab;
        private System.Windows.Forms.Label labelOtherOpsDomain;
        private System.Windows.Forms.Panel panelImportConfigDomain;
        private System.Windows.Forms.ComboBox comboBoxDomainsImportTab;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Panel panelExportConfigDomain;
        private System.Windows.Forms.ComboBox comboBoxDomains;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Panel panelOtherOpsOperation;
        private System.Windows.Forms.RadioButton radioButtonBulkTransform;
        private System.Windows.Forms.Panel panelTargetConfig;
        private System.Windows.Forms.ComboBox comboBoxTargetDocTypesOtherTab;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Panel panelDomainExportPath;
        private System.Windows.Forms.Button buttonExportDomainBrowse;
        private System.Windows.Forms.TextBox textBoxExportDomain;
        private System.Windows.Forms.Label labelExportImportDomain;
        private System.Windows.Forms.RadioButton radioButtonExportDomain;
        private System.Windows.Forms.RadioButton radioButtonImportDomain;
        private System.Windows.Forms.Panel panelImportDomain;
        private System.Windows.Forms.ComboBox comboBoxImportDomains;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button buttonRefreshImportDomains;
        private System.Windows.Forms.CheckBox storeLogs;
        private System.Windows.Forms.Label labelVersion;
    }
}
