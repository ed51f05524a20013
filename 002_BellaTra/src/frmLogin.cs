/*
 * Login window that collects an email, a password and the auto-login choice. It runs the login
 * through Program.p.Queue, then loads any profile saved for that email and records the login in
 * Settings. A saved token plus auto-login skips the form, and Load closes it at once. A successful
 * sign-up hides this window until the main window closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BellaTra.Properties;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;

namespace BellaTra
{
    public class LoginInformation
    {
        public string Email;
        public string Password;
        public bool AutoLogin;


        /// <summary>
        /// Plain holder for the values read from the form; Login does the checking.
        /// </summary>
        public LoginInformation(string Email, string Password, bool AutoLogin)
        {
            this.Email = Email;
            this.Password = Password;
            this.AutoLogin = AutoLogin;
        }
    }


    public class LoginResult
    {
        public bool Result;


        public LoginResult(bool Result)
        {
            this.Result = Result;
        }
    }


    /// <summary>
    /// The login window. It closes once Program.p holds a token, so that Main opens the main
    /// window; closed without one, the program ends.
    /// </summary>
    public class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
            // Prefills the form from the last saved session.
            txtEmail.Text = Settings.Default.LastUserName;
            chkAutoLogin.Checked = Settings.Default.AutoLogin;
        }

        /// <summary>
        /// Logs in through the queue; on success the profile saved for that email is loaded and
        /// the login is remembered in the settings. A refusal is shown in the window.
        /// </summary>
        public LoginResult Login(LoginInformation Info)
        {
            // Clears the message from any earlier attempt.
            lblMessage.Text = "";
            // An email made only of whitespace is refused, while the password is only checked for
            // being empty, so a password of spaces reaches the server.
            if (String.IsNullOrWhiteSpace(Info.Email) || String.IsNullOrEmpty(Info.Password))
            {
                lblMessage.Text = "Please enter your email address and your password.";
                return new LoginResult(false);
            }

            try
            {
                // A refused login is expected to throw; its message is shown unchanged, and
                // nothing is written to Settings.
                Program.p.Queue.Login(Info.Email, Info.Password);
            }
            catch (Exception ex)
            {
                lblMessage.Text = ex.Message;
                return new LoginResult(false);
            }

            // Settings are written only after a successful login, once the profile has been
            // opened.
            OpenProfile(Info.Email);
            Settings.Default.LastUserName = Info.Email;
            Settings.Default.AutoLogin = Info.AutoLogin;
            // The token is stored only with auto-login on, and otherwise it is cleared to "",
            // which frmLogin_Load treats as "no saved session".
            Settings.Default.LastToken = Info.AutoLogin ? Program.p.Token : "";
            Settings.Default.Save();
            return new LoginResult(true);
        }

        /// <summary>
        /// Loads the profile saved for the email, if any, and makes it the profile's account.
        /// </summary>
        private static void OpenProfile(string Email)
        {
            // A profile that fails to load is only logged, so login goes on with the server's
            // data.
            try
            {
                if (Program.CheckForProfile(Email))
                    Program.LoadProfile(Email);
            }
            catch (Exception ex)
            {
                Program.Log.WriteLine("Could not load the saved profile, starting from the server's data -- " + ex.Message, Services.LogErrorType.App);
            }
            // Set after the load attempt in every case: profile found, missing or failed.
            Program.p.Email = Email;
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            // With auto-login on and the last session's token kept, the main window opens at once.
            if (Settings.Default.AutoLogin && !String.IsNullOrEmpty(Settings.Default.LastToken))
            {
                // Reuses the stored token, and this method does not call the server to check it.
                Program.p.Token = Settings.Default.LastToken;
                OpenProfile(Settings.Default.LastUserName);
                // Closing during Load ends the window before the user can type anything.
                Close();
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The email is trimmed but the password is not; the window stays open after a failed
            // attempt so the message can be read.
            if (Login(new LoginInformation(txtEmail.Text.Trim(), txtPassword.Text, chkAutoLogin.Checked)).Result)
                Close();
        }

        /// <summary>
        /// A sign-up that goes through opens the main window itself; this window waits hidden
        /// until it closes, and comes back after a log out.
        /// </summary>
        private void lnkSignup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Hide();
            if (new frmSignup().ShowDialog() == DialogResult.OK)
            {
                // Uses the email from the new account held in Program.p.Self rather than the text
                // box.
                OpenProfile(Program.p.Self.Email);
                Settings.Default.LastUserName = Program.p.Email;
                Settings.Default.LastToken = chkAutoLogin.Checked ? Program.p.Token : "";
                Settings.Default.AutoLogin = chkAutoLogin.Checked;
                Settings.Default.Save();
                // When the main window closes, an empty token is taken as a log out and brings
                // this window back; any other token closes it.
                Program.MainWindow.FormClosed += (s, a) => { if (Program.p.Token == "") Show(); else Close(); };
            }
            else
                Show();
        }

        private void lnkForgot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            new Forms.frmForgotPassword().ShowDialog(this);
        }

        #region Designer
        /// <summary>
        /// Lays out the controls in code; Enter triggers Log In through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.picUser = new PictureBox();
            this.txtEmail = new TextBox();
            this.picPass = new PictureBox();
            this.txtPassword = new TextBox();
            this.chkAutoLogin = new CoolControls.CoolCheckBox();
            this.btnLogin = new Button();
            this.lblMessage = new Label();
            this.lnkSignup = new LinkLabel();
            this.lnkForgot = new LinkLabel();
            this.SuspendLayout();
            //
            // picUser, txtEmail
            //
            this.picUser.Image = Resources.login_user;
            this.picUser.Location = new Point(20, 24);
            this.picUser.Size = new Size(24, 24);
            this.picUser.SizeMode = PictureBoxSizeMode.CenterImage;
            this.txtEmail.Location = new Point(50, 24);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new Size(250, 24);
            this.txtEmail.TabIndex = 0;
            //
            // picPass, txtPassword
            //
            this.picPass.Image = Resources.login_pass;
            this.picPass.Location = new Point(20, 60);
            this.picPass.Size = new Size(24, 24);
            this.picPass.SizeMode = PictureBoxSizeMode.CenterImage;
            this.txtPassword.Location = new Point(50, 60);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(250, 24);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            //
            // chkAutoLogin
            //
            this.chkAutoLogin.AutoSize = true;
            this.chkAutoLogin.Location = new Point(50, 94);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.TabIndex = 2;
            this.chkAutoLogin.Text = "Log me in automatically";
            //
            // btnLogin
            //
            this.btnLogin.Location = new Point(200, 124);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(100, 28);
            this.btnLogin.TabIndex = 3;
            this.btnLogin.Text = "Log In";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            //
            // lblMessage
            //
            this.lblMessage.ForeColor = Color.FromArgb(140, 47, 47);
            this.lblMessage.Location = new Point(20, 158);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(280, 36);
            //
            // lnkSignup, lnkForgot
            //
            this.lnkSignup.AutoSize = true;
            this.lnkSignup.Location = new Point(20, 200);
            this.lnkSignup.Name = "lnkSignup";
            this.lnkSignup.TabIndex = 4;
            this.lnkSignup.Text = "Create an account";
            this.lnkSignup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkSignup_LinkClicked);
            this.lnkForgot.AutoSize = true;
            this.lnkForgot.Location = new Point(160, 200);
            this.lnkForgot.Name = "lnkForgot";
            this.lnkForgot.TabIndex = 5;
            this.lnkForgot.Text = "Forgot your password?";
            this.lnkForgot.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkForgot_LinkClicked);
            //
            // frmLogin
            //
            this.AcceptButton = this.btnLogin;
            this.BackgroundImage = Resources.background;
            this.ClientSize = new Size(324, 232);
            this.Controls.AddRange(new Control[] { this.picUser, this.txtEmail, this.picPass, this.txtPassword, this.chkAutoLogin, this.btnLogin, this.lblMessage, this.lnkSignup, this.lnkForgot });
            this.Font = new Font("Calibri", 10F);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Log In";
            this.Load += new EventHandler(this.frmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private PictureBox picUser;
        private TextBox txtEmail;
        private PictureBox picPass;
        private TextBox txtPassword;
        private CoolControls.CoolCheckBox chkAutoLogin;
        private Button btnLogin;
        private Label lblMessage;
        private LinkLabel lnkSignup;
        private LinkLabel lnkForgot;
        #endregion
    }
}
