using System.Windows.Forms;
using System.Drawing;

namespace Norrevik.MigrationTool.UI
{
    /// <summary>
    /// Each row has a fixed 135-pixel caption on the left, followed by controls laid out from left
    /// to right by AddControl.
    /// </summary>
    public abstract class MigrationToolPanel : Panel
    {
        // The caption label
        private Label m_captionLabel;

        // To be used with AddControl
        private int m_leftStartPoint = 0;

        protected const int c_innerControlLeftPadding = 6;

        // Constructor
        public MigrationToolPanel(string caption)
        {
            // The height of 40 matches the caption label's height, and AddControl centres every
            // child vertically within it.
            this.Size = new Size(708, 40);

            // Construct and set parameters of the caption label
            m_captionLabel = new Label();
            m_captionLabel.Text = caption;
            m_captionLabel.Font = new Font("Verdana", 9.75f);
            m_captionLabel.Size = new Size(135, 40);
            m_captionLabel.TextAlign = ContentAlignment.MiddleLeft;
            m_captionLabel.BackColor = Color.MistyRose;
            
            // This panel is always stored in a place where it can have its size changed.
            this.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

            // Add the caption backed by this panel
            this.Controls.Add(m_captionLabel);
            m_captionLabel.Location = new System.Drawing.Point(0, 0);
        }

        // Adds a control to the end of the panel
        // OK for this to be protected because we'll put our user interface items in methods in this class.
        // No need for them to be public since the panel itself will be included.
        protected void AddControl(Control c, int rightPadding, AnchorStyles anchorStyles)
        {
            this.Controls.Add(c);

            // A start point of 0 means nothing has been added yet, so the first control is placed
            // 6 pixels after the caption's right edge, at x = 141.
            if (m_leftStartPoint == 0)
                c.Left = m_captionLabel.Right + c_innerControlLeftPadding;
            else
                c.Left = m_leftStartPoint;

            // Each later control begins at the previous control's right edge plus its padding. For
            // example, a 473-wide box at x = 141 with padding 5 puts the next control at x = 619.
            m_leftStartPoint = c.Right + rightPadding;

            // They're all centered, so this will always work.
            c.Top = ((this.Height - c.Height) / 2);

            // Anchored so that this control can dynamically grow
            c.Anchor = anchorStyles;
        }
    }
}
