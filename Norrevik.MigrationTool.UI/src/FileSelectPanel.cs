using System;
using System.Windows.Forms;

namespace Norrevik.MigrationTool.UI
{
    // Panel for selecting a file; encapsulates a text box and a button for browsing for a file
    public class FileSelectPanel : MigrationToolPanel
    {
        private TextBox fileNameBox;
        private Button browseButton;

        // Files in here can be selected
        private string m_fileFilter;

        public string SelectedPath
        {
            set
            {
                m_selectedPath = value;
                fileNameBox.Text = m_selectedPath;
                // Placing the caret at the end keeps the file name itself visible in a narrow box.
                // Assigning null would throw on .Length.
                fileNameBox.SelectionStart = m_selectedPath.Length; // Doesn't do any good to display the left part of a long string
            }
            get { return m_selectedPath; }
        }

        /// <summary>
        /// This starts as an empty string rather than null, so SelectedPath is never null unless
        /// someone assigns null to it.
        /// </summary>
        private string m_selectedPath = String.Empty;

        public FileSelectPanel(string caption, string fileFilter)
            : base(caption)
        {
            // Construct and add all the necessary pieces

            fileNameBox = new TextBox();
            fileNameBox.Size = new System.Drawing.Size(473, 20);
            // The box is read-only, so the path can only change through the Browse dialog or the
            // SelectedPath setter.
            fileNameBox.ReadOnly = true;

            // Dynamic length
            AddControl(fileNameBox, 5, AnchorStyles.Left | AnchorStyles.Right);

            browseButton = new Button();
            browseButton.Text = "Browse...";

            // This is fixed length; therefore anchored to the right.
            AddControl(browseButton, 0, AnchorStyles.Right);

            // Store away the file filter and register our handler with the button.
            m_fileFilter = fileFilter;
            browseButton.Click += new EventHandler(SelectFile);
        }

        private void SelectFile(object sender, EventArgs e)
        {
            // Gonna pop up a file button
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog opens at the current selection, and cancelling it leaves the selection
            // unchanged.
            ofd.FileName = SelectedPath;
            ofd.Multiselect = false;
            // Because the file must already exist, a path typed into the dialog that doesn't exist
            // is rejected before SelectedPath is set.
            ofd.CheckFileExists = true;
            ofd.Filter = m_fileFilter;
            if (ofd.ShowDialog() == DialogResult.OK) // Call this method if there's a selection
                SelectedPath = ofd.FileName;
        }
    }
}
