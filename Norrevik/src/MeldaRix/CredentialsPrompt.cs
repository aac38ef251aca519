using System;
using System.Net;
using System.Windows.Forms;

namespace MeldaRix
{
    /// <summary>
    /// Dialog that asks for a user name and password when the server refuses the default
    /// credentials.
    /// </summary>
    public class CredentialsPrompt : Form
    {
        public delegate void UpdateLoginDelegate(string newLogin);

        /// <summary>
        /// Raised on OK with the login typed, when the prompt was made to remember it.
        /// </summary>
        public event UpdateLoginDelegate UpdateLogin;

        private bool _rememberLogin;
        private TextBox textBoxLogin;
        private TextBox textBoxPassword;

        public CredentialsPrompt(bool rememberLogin, string initialLogin)
        {
            _rememberLogin = rememberLogin;

            Label labelLogin = new Label { Text = "User name:", Left = 12, Top = 15, Width = 80 };
            Label labelPassword = new Label { Text = "Password:", Left = 12, Top = 45, Width = 80 };
            textBoxLogin = new TextBox { Name = "textBoxLogin", Text = initialLogin, Left = 95, Top = 12, Width = 180 };
            textBoxPassword = new TextBox { Name = "textBoxPassword", UseSystemPasswordChar = true, Left = 95, Top = 42, Width = 180 };
            Button buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Left = 119, Top = 75 };
            Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 200, Top = 75 };
            buttonOk.Click += delegate
            {
                if (_rememberLogin && UpdateLogin != null)
                    UpdateLogin(textBoxLogin.Text);
            };

            Text = "Credentials";
            ClientSize = new System.Drawing.Size(290, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelLogin, textBoxLogin, labelPassword, textBoxPassword, buttonOk, buttonCancel });
        }

        public NetworkCredential GetCredentials()
        {
            return GetCredentials(textBoxLogin.Text, textBoxPassword.Text);
        }

        public static NetworkCredential GetCredentials(string username, string password)
        {
            return new NetworkCredential(username, password);
        }
    }
}
