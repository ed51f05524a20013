/*
 * Edits the proxy and general options kept in Settings.Default. The constructor copies each stored
 * value into its control, and btnSave_Click copies them back, saves them, and calls ApplyProxy so
 * the transport switches proxy at once. ProxyControls_Changed enables the server and login
 * controls only in manual mode, and the username and password boxes only when the login box is
 * also checked. Cancel writes nothing, because btnCancel only sets a DialogResult. ApplyProxy is
 * static, so it can be called without opening the form.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using BellaTra.Properties;
using BellaTra.Transport;

namespace BellaTra
{
    /// <summary>
    /// Options: the connection's proxy and the general settings the program keeps.
    /// </summary>
    public class frmSettings : Form
    {
        public frmSettings()
        {
            InitializeComponent();

            // ProxyMode is stored as a byte, and any stored value other than Manual shows as
            // automatic.
            rdoProxyManual.Checked = Settings.Default.ProxyMode == (byte)ProxyMode.Manual;
            rdoProxyAutomatic.Checked = !rdoProxyManual.Checked;
            txtProxyServer.Text = Settings.Default.ProxyServer;
            chkProxyLogin.Checked = Settings.Default.ProxyRequiresLogin;
            txtProxyUsername.Text = Settings.Default.ProxyUsername;
            txtProxyPassword.Text = Settings.Default.ProxyPassword;
            chkEuroDates.Checked = Settings.Default.EuroDates;
            chkCheckForUpdates.Checked = Settings.Default.CheckForUpdates;
            chkMinimizeToTray.Checked = Settings.Default.MinimizeToTray;
            chkCloseToTray.Checked = Settings.Default.CloseToTray;
            chkAutoLogin.Checked = Settings.Default.AutoLogin;
            // When the stored mode is automatic and no login is needed, none of the assignments
            // above change a Checked value, so CheckedChanged never fires; this call sets the
            // enabled state for that case too.
            ProxyControls_Changed(this, EventArgs.Empty);
        }

        /// <summary>
        /// Points the transport at the proxy the settings name: none of its own (the system's)
        /// in automatic mode, the given server, with its login if it needs one, in manual mode.
        /// </summary>
        public static void ApplyProxy()
        {
            // A manual mode whose server is empty or whitespace is treated the same as automatic.
            if (Settings.Default.ProxyMode != (byte)ProxyMode.Manual || String.IsNullOrWhiteSpace(Settings.Default.ProxyServer))
            {
                Program.Transport.Proxy = null;
                return;
            }

            WebProxy proxy = new WebProxy(Settings.Default.ProxyServer);
            // The stored username and password are used only when a login is required; otherwise
            // they are ignored.
            if (Settings.Default.ProxyRequiresLogin)
                proxy.Credentials = new NetworkCredential(Settings.Default.ProxyUsername, Settings.Default.ProxyPassword);
            Program.Transport.Proxy = proxy;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Settings.Default.ProxyMode = (byte)(rdoProxyManual.Checked ? ProxyMode.Manual : ProxyMode.Automatic);
            // Trimming keeps surrounding spaces out of the address that ApplyProxy passes to
            // WebProxy.
            Settings.Default.ProxyServer = txtProxyServer.Text.Trim();
            Settings.Default.ProxyRequiresLogin = chkProxyLogin.Checked;
            Settings.Default.ProxyUsername = txtProxyUsername.Text;
            Settings.Default.ProxyPassword = txtProxyPassword.Text;
            Settings.Default.EuroDates = chkEuroDates.Checked;
            Settings.Default.CheckForUpdates = chkCheckForUpdates.Checked;
            Settings.Default.MinimizeToTray = chkMinimizeToTray.Checked;
            Settings.Default.CloseToTray = chkCloseToTray.Checked;
            Settings.Default.AutoLogin = chkAutoLogin.Checked;
            Settings.Default.Save();
            // This runs after every setting above is assigned, because ApplyProxy reads its values
            // from Settings.Default.
            ApplyProxy();
            Close();
        }

        private void ProxyControls_Changed(object sender, EventArgs e)
        {
            txtProxyServer.Enabled = chkProxyLogin.Enabled = rdoProxyManual.Checked;
            // Example: manual mode with the login box unchecked enables the server box but leaves
            // both login boxes disabled.
            txtProxyUsername.Enabled = txtProxyPassword.Enabled = rdoProxyManual.Checked && chkProxyLogin.Checked;
        }

        #region Designer
        /// <summary>
        /// The controls are placed by hand; the five general check boxes are stacked 23 px apart
        /// from y = 20, at 20, 43, 66, 89 and 112, inside the 140 px group.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpProxy = new GroupBox();
            this.rdoProxyAutomatic = new RadioButton();
            this.rdoProxyManual = new RadioButton();
            this.txtProxyServer = new TextBox();
            this.chkProxyLogin = new CheckBox();
            this.txtProxyUsername = new TextBox();
            this.txtProxyPassword = new TextBox();
            this.grpGeneral = new GroupBox();
            this.chkEuroDates = new CheckBox();
            this.chkCheckForUpdates = new CheckBox();
            this.chkMinimizeToTray = new CheckBox();
            this.chkCloseToTray = new CheckBox();
            this.chkAutoLogin = new CheckBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // grpProxy
            //
            this.grpProxy.Text = "Proxy";
            this.grpProxy.Location = new Point(10, 10);
            this.grpProxy.Size = new Size(340, 160);
            this.rdoProxyAutomatic.Text = "Use the system's settings";
            this.rdoProxyAutomatic.Location = new Point(10, 20);
            this.rdoProxyAutomatic.AutoSize = true;
            this.rdoProxyManual.Text = "Use this proxy server (host:port):";
            this.rdoProxyManual.Location = new Point(10, 44);
            this.rdoProxyManual.AutoSize = true;
            this.rdoProxyManual.CheckedChanged += new EventHandler(this.ProxyControls_Changed);
            this.txtProxyServer.Location = new Point(28, 68);
            this.txtProxyServer.Size = new Size(300, 20);
            this.chkProxyLogin.Text = "The proxy needs a login:";
            this.chkProxyLogin.Location = new Point(28, 94);
            this.chkProxyLogin.AutoSize = true;
            this.chkProxyLogin.CheckedChanged += new EventHandler(this.ProxyControls_Changed);
            this.txtProxyUsername.Location = new Point(28, 120);
            this.txtProxyUsername.Size = new Size(145, 20);
            this.txtProxyPassword.Location = new Point(183, 120);
            this.txtProxyPassword.Size = new Size(145, 20);
            this.txtProxyPassword.UseSystemPasswordChar = true;
            this.grpProxy.Controls.AddRange(new Control[] { this.rdoProxyAutomatic, this.rdoProxyManual, this.txtProxyServer, this.chkProxyLogin, this.txtProxyUsername, this.txtProxyPassword });
            //
            // grpGeneral
            //
            this.grpGeneral.Text = "General";
            this.grpGeneral.Location = new Point(10, 176);
            this.grpGeneral.Size = new Size(340, 140);
            this.chkEuroDates.Text = "Show dates as day/month/year";
            this.chkCheckForUpdates.Text = "Check for updates";
            this.chkMinimizeToTray.Text = "Minimize to the tray";
            this.chkCloseToTray.Text = "Close to the tray";
            this.chkAutoLogin.Text = "Log me in automatically";
            int top = 20;
            foreach (CheckBox c in new CheckBox[] { this.chkEuroDates, this.chkCheckForUpdates, this.chkMinimizeToTray, this.chkCloseToTray, this.chkAutoLogin })
            {
                c.Location = new Point(10, top);
                c.AutoSize = true;
                this.grpGeneral.Controls.Add(c);
                top += 23;
            }
            //
            // btnSave, btnCancel
            //
            this.btnSave.Text = "Save";
            this.btnSave.Location = new Point(250, 326);
            this.btnSave.Size = new Size(100, 28);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(144, 326);
            this.btnCancel.Size = new Size(100, 28);
            //
            // frmSettings
            //
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(360, 364);
            this.Controls.AddRange(new Control[] { this.grpProxy, this.grpGeneral, this.btnSave, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSettings";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Options";
            this.ResumeLayout(false);
        }

        private GroupBox grpProxy;
        private RadioButton rdoProxyAutomatic;
        private RadioButton rdoProxyManual;
        private TextBox txtProxyServer;
        private CheckBox chkProxyLogin;
        private TextBox txtProxyUsername;
        private TextBox txtProxyPassword;
        private GroupBox grpGeneral;
        private CheckBox chkEuroDates;
        private CheckBox chkCheckForUpdates;
        private CheckBox chkMinimizeToTray;
        private CheckBox chkCloseToTray;
        private CheckBox chkAutoLogin;
        private Button btnSave;
        private Button btnCancel;
        #endregion
    }
}
