using System.Windows.Forms;

namespace Norrevik.MigrationTool.UI
{
    // Panel for text input; encapsulates a text box
    public class MigrationTextBoxPanel : MigrationToolPanel
    {
        private TextBox m_textBox;

        public MigrationTextBoxPanel(string caption)
            : base(caption)
        {
            // The actual interface
            m_textBox = new TextBox();
            m_textBox.Size = new System.Drawing.Size(473, 20);

            AddControl(m_textBox, 5, AnchorStyles.Left | AnchorStyles.Right);
        }

        // Sets/gets the interior-most control's text
        public string Text
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }
    }
}
