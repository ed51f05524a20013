/*
 * Runs an account signup dialog where each field edit re-runs ValidateForm, so Create Account is
 * enabled only for a complete form, a valid password and an email that the availability check
 * accepted. Leaving the email box starts a background POST whose outcome comes back through
 * strEmailStatus and bEmailStatus, and if the address changed meanwhile a fresh check starts when
 * the old one completes. Create Account locks the controls, copies the fields into a
 * SignupFormState and hands it to a second worker that signs up, logs in, loads dashboards and
 * runs a full sync. On success the dialog returns OK and opens the main window; on failure the
 * controls are unlocked.
 */
namespace BellaTra {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Windows.Forms;
    using global::BellaTra.Controllers;
    using global::BellaTra.Exceptions;
    using global::BellaTra.Model;
    using global::BellaTra.Services;
    using global::BellaTra.Transport;
    using Newtonsoft.Json.Linq;

    public class frmSignup : Form {
        #region Globals
        /// <summary>
        /// The header images are loaded into fields once, and every Paint reuses them.
        /// </summary>
        private Bitmap bmBG = Properties.Resources.header_background;
        private Bitmap bmLogo = Properties.Resources.header_logo;
        private Bitmap bmStack = Properties.Resources.header_paper_stack;

        private IContainer components = null;

        /// <summary>
        /// Matches any single digit, so a password passes this test if it contains at least one
        /// digit anywhere.
        /// </summary>
        private const string passwordRegEx = "[0-9]";

        /// <summary>
        /// Height of the painted header band; the clip region, the logo centring and the separator
        /// lines all measure from it.
        /// </summary>
        private const int pxHeaderHeight = 80;

        /// <summary>
        /// Written by the email worker thread and read on the UI thread in its completion handler;
        /// bEmailStatus starts false, so Create Account stays disabled until a check completes with
        /// true.
        /// </summary>
        private string strEmailStatus;
        private bool bEmailStatus;
        #endregion
        #region Construction
        public frmSignup() {
            InitializeComponent();

            // Clears the placeholder text that the designer sets on the status label.
            lblEmailStatus.Text = "";
        }

        private void frmSignup_Load(object sender, EventArgs e) {
            // Because the list is DropDownList, assigning Text selects the matching item, which
            // sets SelectedIndex for btnCreate_Click to use.
            cmbTimezone.Text = "(GMT-05:00) Eastern Time - New York";
        }

        private void frmSignup_FormClosing(object sender, FormClosingEventArgs e) {
            // Closing is refused while the account worker runs, so its completion handler never
            // runs against a closed form.
            if (bgwCreateAccount.IsBusy)
                e.Cancel = true;

            // A close through the title bar or Esc leaves DialogResult as None; mapping it to
            // Cancel gives the caller a definite answer, while the OK set on success is kept.
            if (DialogResult == DialogResult.None)
                DialogResult = DialogResult.Cancel;
        }
        #endregion
        #region Painting
        private void frmSignup_Paint(object sender, PaintEventArgs e) {
            int i = 0;
            Region oldClip;
            // Tiles the background across the width in steps of the image width, clipped to the
            // top 80 pixels so no tile spills below the header; the paper stack is pinned to the
            // right edge.
            for (; i < ClientRectangle.Width; i += Properties.Resources.header_background.Width) {
                oldClip = e.Graphics.Clip;
                e.Graphics.Clip = new Region(new Rectangle(0, 0, ClientRectangle.Width, pxHeaderHeight));

                e.Graphics.DrawImage(bmBG, new Point(i, 0));
                e.Graphics.DrawImage(bmStack, new Point(ClientRectangle.Width - bmStack.Width, 0));

                e.Graphics.Clip = oldClip;
            }

            // Centres the logo vertically in the header and aligns it with the title's left edge.
            e.Graphics.DrawImage(bmLogo, new Point(lblTitle.Left, (pxHeaderHeight - bmLogo.Height) / 2));

            e.Graphics.DrawLine(Pens.Black, new Point(0, pxHeaderHeight), new Point(ClientRectangle.Width, pxHeaderHeight));

            // Places the separator below the title with the same gap under it as the header leaves
            // above it: with Top 88 and Height 26 this gives 88 - 80 + 88 + 26 = 122, so the
            // coloured line is at 122 and the white one at 123.
            int pxOffset = lblTitle.Top - pxHeaderHeight + lblTitle.Top + lblTitle.Height;
            e.Graphics.DrawLine(new Pen(Color.FromArgb(0xdd, 0xe4, 0xea)), new Point(0, pxOffset), new Point(ClientRectangle.Width, pxOffset));
            e.Graphics.DrawLine(Pens.White, new Point(0, pxOffset + 1), new Point(ClientRectangle.Width, pxOffset + 1));
        }
        #endregion
        #region Background Work
        /// <summary>
        /// Runs on a worker thread. It posts the email it is given as form data and fills
        /// strEmailStatus and bEmailStatus for the completion handler to show. It does not touch
        /// any controls.
        /// </summary>
        private void bgwValidateEmail_DoWork(object sender, DoWorkEventArgs e) {
            // The email being checked is passed through as the result, so the completion handler
            // can tell whether the text box still holds the same address.
            e.Result = e.Argument;
            try {
                WebRequest wr = WebRequest.Create("http://www.taskservice.example/ajax/signup/signup.php");

                wr.Method = "POST";

                string strPostData = "email=" + HttpUtility.UrlEncode((string)e.Argument);
                Console.WriteLine(strPostData);

                byte[] bPostData = Encoding.UTF8.GetBytes(strPostData);
                wr.ContentType = "application/x-www-form-urlencoded";
                wr.ContentLength = bPostData.Length;

                Stream requestStream = wr.GetRequestStream();
                requestStream.Write(bPostData, 0, bPostData.Length);
                requestStream.Close();

                WebResponse response = wr.GetResponse();
                requestStream = response.GetResponseStream();

                StreamReader sr = new StreamReader(requestStream);
                string strResponse = sr.ReadToEnd();
                Console.WriteLine(strResponse);

                strEmailStatus = "";
                JObject joResult = JObject.Parse(strResponse);
                // Any entry in datas.fields whose "field" is "email" supplies the error message
                // and marks the address unavailable; if none matches, the status stays empty.
                foreach (JObject field in joResult["datas"]["fields"]) {
                    if (field["field"] != null && (string)field["field"] == "email") {
                        strEmailStatus = (string)field["message"];
                        bEmailStatus = false;
                    }
                }

                // A blank message, from no match or from an empty one, is treated as available.
                if (String.IsNullOrWhiteSpace(strEmailStatus)) {
                    strEmailStatus = "Email address available";
                    bEmailStatus = true;
                }

                sr.Close();
                requestStream.Close();
                response.Close();
            } catch (WebException wex) {
                // On any failure the message is blank and the flag true, so a failed check leaves
                // the address counted as available and Create Account is not held back by it.
                strEmailStatus = "";
                bEmailStatus = true;

                Program.Log.WriteLine("bgwValidateEmail_DoWork(): Validating email failed -- " + wex.Message, LogErrorType.HTTP);
            } catch (Exception ex) {
                strEmailStatus = "";
                bEmailStatus = true;

                Program.Log.WriteLine("bgwValidateEmail_DoWork(): Unhandled exception -- " + ex.Message, LogErrorType.NULL);
            }
        }

        private void bgwValidateEmail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Both busy indicators are hidden before the stale-result check, and txtEmail_Leave
            // shows them again if a new check starts.
            busyEmailCheck.Visible = false;
            lblEmailCheck.Visible = false;

            // The address changed while the check ran: the new one is checked now.
            if ((string)e.Result != txtEmail.Text) {
                txtEmail_Leave(sender, e);
                return;
            }

            lblEmailStatus.Text = strEmailStatus;
            lblEmailStatus.ForeColor = bEmailStatus ? Color.Black : Color.Red;

            // ValidateForm runs again here because bEmailStatus has just changed.
            ValidateForm();
        }

        private void bgwCreateAccount_DoWork(object sender, DoWorkEventArgs e) {
            SignupFormState state = (SignupFormState)e.Argument;

            // The profile is cleared before signup, so the new account's data is what fills it.
            Program.ClearProfile();
            try {
                // Steps run in order: signup creates the user, login gives the token the dashboard
                // call needs, and the full sync from DateTime.MinValue comes last. Any exception
                // skips the remaining steps and sets the result to false.
                Program.p.Self = (User)Api.Users_Signup(Transport, state.Email, state.FirstName, state.LastName, state.Password, state.Timezone, -1);
                UserLogin ul = Api.Users_Login(Transport, state.Email, state.Password);
                Program.p.Queue.Token = ul.Token;
                Program.p.Dashboards.SyncWith(Api.Dashboards_Showlist(Transport, Program.p.Queue.Token));

                SyncController.FullSynchronize(DateTime.MinValue);

                e.Result = true;
            } catch (ServiceException ex) {
                MessageBox.Show(ex.Message, "Signup Error");
                e.Result = false;
            } catch (Exception ex) {
                MessageBox.Show("There was an error signing up. Please try again shortly.", "Signup Error");
                Program.Log.WriteLine(MethodBase.GetCurrentMethod().Name + "() -- User signup, generic error -- " + ex.Message, LogErrorType.App);
                e.Result = false;
            }
        }

        private void bgwCreateAccount_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if ((bool)e.Result) {
                // The counter is raised before SignupTracker is called.
                Properties.Settings.Default.SignupsToReport++;
                Program.SignupTracker();
                EndControlLockout();

                // DialogResult is set to OK before Close, so the FormClosing handler does not
                // replace it with Cancel.
                DialogResult = DialogResult.OK;
                Action openMainWindow = (() => {
                    Program.MainWindow = new frmMain();
                    Program.MainWindow.Show();
                    Close();
                });
                this.Invoke(openMainWindow);
            } else {
                EndControlLockout();
            }
        }
        #endregion
        #region Form Methods
        /// <summary>
        /// Disables every input and both buttons while the account is created; EndControlLockout
        /// re-enables all of them, including Create Account, whatever the field state.
        /// </summary>
        private void BeginControlLockout() {
            lblCreating.Visible = true;
            busyAnimation.Visible = true;

            txtEmail.Enabled = false;
            txtFirstName.Enabled = false;
            txtLastName.Enabled = false;
            txtPassword.Enabled = false;
            txtPassword2.Enabled = false;
            cmbTimezone.Enabled = false;
            btnCreate.Enabled = false;
            btnCancel.Enabled = false;
        }

        private void EndControlLockout() {
            lblCreating.Visible = false;
            busyAnimation.Visible = false;

            txtEmail.Enabled = true;
            txtFirstName.Enabled = true;
            txtLastName.Enabled = true;
            txtPassword.Enabled = true;
            txtPassword2.Enabled = true;
            cmbTimezone.Enabled = true;
            btnCreate.Enabled = true;
            btnCancel.Enabled = true;
        }

        private void txtFirstName_TextChanged(object sender, EventArgs e) {
            ValidateForm();
            if (txtFirstName.Text.Trim() != "")
                lblFirstNameEmpty.Visible = false;
        }

        private void txtLastName_TextChanged(object sender, EventArgs e) {
            ValidateForm();
            if (txtLastName.Text.Trim() != "")
                lblLastNameEmpty.Visible = false;
        }

        private void txtEmail_TextChanged(object sender, EventArgs e) {
            ValidateForm();
            // Only the visible status text is cleared here; bEmailStatus keeps its last value
            // until the next check completes.
            lblEmailStatus.Text = "";
        }

        private void txtPassword_TextChanged(object sender, EventArgs e) {
            // Both password hints are hidden while typing and shown again on Leave.
            lblPasswordSize.Visible = false;
            lblPasswordMatch.Visible = false;
            ValidateForm();
        }

        private void txtPassword2_TextChanged(object sender, EventArgs e) {
            lblPasswordMatch.Visible = false;
            ValidateForm();
        }

        private void cmbTimezone_SelectedIndexChanged(object sender, EventArgs e) {
            ValidateForm();
        }

        /// <summary>
        /// Create Account is enabled only if every check passes: three trimmed text fields and the
        /// timezone are not blank, the password has at least 6 characters and a digit, both
        /// passwords match, and bEmailStatus is true. For example "abcdef" fails for lacking a
        /// digit, "abc12" fails on length, and "abcde1" passes.
        /// </summary>
        private void ValidateForm() {
            bool bEnabled = true;
            if ("" == txtFirstName.Text.Trim())
                bEnabled = false;

            if ("" == txtLastName.Text.Trim())
                bEnabled = false;

            if ("" == txtEmail.Text.Trim())
                bEnabled = false;

            if ("" == cmbTimezone.Text.Trim())
                bEnabled = false;

            if (txtPassword.Text.Length < 6 || !Regex.IsMatch(txtPassword.Text, passwordRegEx))
                bEnabled = false;

            if (txtPassword.Text != txtPassword2.Text)
                bEnabled = false;

            if (!bEmailStatus)
                bEnabled = false;

            this.btnCreate.Enabled = bEnabled;
        }

        private void txtFirstName_Leave(object sender, EventArgs e) {
            if (txtFirstName.Text.Trim() == "")
                lblFirstNameEmpty.Visible = true;
            else
                lblFirstNameEmpty.Visible = false;
        }

        private void txtLastName_Leave(object sender, EventArgs e) {
            if (txtLastName.Text.Trim() == "")
                lblLastNameEmpty.Visible = true;
            else
                lblLastNameEmpty.Visible = false;
        }

        private void txtEmail_Leave(object sender, EventArgs e) {
            if (txtEmail.Text.Trim() != "") {
                busyEmailCheck.Visible = true;
                lblEmailCheck.Visible = true;
                lblEmailStatus.Text = "";

                // A check still running starts this one when it completes.
                if (bgwValidateEmail.IsBusy)
                    return;

                // The entered text is passed as the argument and comes back as e.Result for the
                // stale-result comparison.
                bgwValidateEmail.RunWorkerAsync(txtEmail.Text);
            } else {
                lblEmailStatus.Text = "This field is mandatory";
            }
        }

        private void txtPassword_Leave(object sender, EventArgs e) {
            // The digit hint is only updated when the length is at least 6; a short password shows
            // just the length hint.
            if (txtPassword.Text.Length < 6) {
                lblPasswordSize.Visible = true;
            } else {
                if (!Regex.IsMatch(txtPassword.Text, passwordRegEx))
                    lblPasswordNumber.Visible = true;
                else
                    lblPasswordNumber.Visible = false;

                lblPasswordSize.Visible = false;
            }

            // The match hint is refreshed too, because changing the first password can make it
            // differ from the second.
            txtPassword2_Leave(sender, e);
        }

        private void txtPassword2_Leave(object sender, EventArgs e) {
            if (txtPassword.Text != txtPassword2.Text)
                lblPasswordMatch.Visible = true;
            else
                lblPasswordMatch.Visible = false;
        }
        #endregion
        #region Button Click Handlers
        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        private void btnCreate_Click(object sender, EventArgs e) {
            // Controls are locked before the connectivity test; the offline branch unlocks them
            // again.
            BeginControlLockout();

            // The transport is cast to WelrevoTransport to read its connectivity flag.
            if (!((WelrevoTransport)Transport).ConnectedToInternet) {
                MessageBox.Show("Sorry, you must be connected to the internet in order to create an account.", "Internet", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                EndControlLockout();
            } else {
                // The field values are copied on the UI thread so the worker never reads controls.
                SignupFormState sfs = new SignupFormState();
                sfs.FirstName = txtFirstName.Text;
                sfs.LastName = txtLastName.Text;
                sfs.Email = txtEmail.Text;
                // SelectedIndex indexes TimezonesAPI, so that setting must hold one entry per
                // combo item, in the same order as the items added in InitializeComponent.
                sfs.Timezone = Properties.Settings.Default.TimezonesAPI[cmbTimezone.SelectedIndex];
                sfs.Password = txtPassword.Text;

                // The IsBusy test stops a second signup from starting while one is already
                // running.
                if (!bgwCreateAccount.IsBusy)
                    bgwCreateAccount.RunWorkerAsync(sfs);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Both properties forward to Program's shared instances, so the form holds no service
        /// objects of its own.
        /// </summary>
        private ApiService Api { get { return Program.Api; } }
        private ITransport Transport { get { return Program.Transport; } }
        #endregion

        #region Windows Form Designer generated code
        private CoolControls.CoolLabel label1;
        private CoolControls.CoolLabel label2;
        private CoolControls.CoolLabel label3;
        private CoolControls.CoolLabel label4;
        private CoolControls.CoolLabel label5;
        private CoolControls.CoolLabel label6;
        private System.Windows.Forms.ComboBox cmbTimezone;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtPassword2;
        private CoolControls.CoolButton btnCancel;
        private CoolControls.CoolButton btnCreate;
        private CoolControls.CoolLabel lblCreating;
        private BusyAnimation busyAnimation;
        private System.ComponentModel.BackgroundWorker bgwValidateEmail;
        private BusyAnimation busyEmailCheck;
        private CoolControls.CoolLabel lblEmailCheck;
        private CoolControls.CoolLabel lblEmailStatus;
        private CoolControls.CoolLabel lblFirstNameEmpty;
        private CoolControls.CoolLabel lblLastNameEmpty;
        private System.ComponentModel.BackgroundWorker bgwCreateAccount;
        private CoolControls.CoolLabel lblPasswordSize;
        private CoolControls.CoolLabel lblPasswordMatch;
        private CoolControls.CoolLabel lblTitle;
        private CoolControls.CoolLabel lblPasswordNumber;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places every control and wires its events; Create Account starts disabled and
        /// lblEmailStatus starts red, while the status, busy and hint controls are shown or hidden
        /// by the handlers above.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignup));
            this.label1 = new CoolControls.CoolLabel();
            this.label2 = new CoolControls.CoolLabel();
            this.label3 = new CoolControls.CoolLabel();
            this.label4 = new CoolControls.CoolLabel();
            this.label5 = new CoolControls.CoolLabel();
            this.label6 = new CoolControls.CoolLabel();
            this.cmbTimezone = new System.Windows.Forms.ComboBox();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtPassword2 = new System.Windows.Forms.TextBox();
            this.btnCancel = new CoolControls.CoolButton();
            this.btnCreate = new CoolControls.CoolButton();
            this.lblCreating = new CoolControls.CoolLabel();
            this.bgwValidateEmail = new System.ComponentModel.BackgroundWorker();
            this.lblEmailCheck = new CoolControls.CoolLabel();
            this.lblEmailStatus = new CoolControls.CoolLabel();
            this.lblFirstNameEmpty = new CoolControls.CoolLabel();
            this.lblLastNameEmpty = new CoolControls.CoolLabel();
            this.bgwCreateAccount = new System.ComponentModel.BackgroundWorker();
            this.lblPasswordSize = new CoolControls.CoolLabel();
            this.lblPasswordMatch = new CoolControls.CoolLabel();
            this.lblTitle = new CoolControls.CoolLabel();
            this.busyEmailCheck = new BusyAnimation();
            this.busyAnimation = new BusyAnimation();
            this.lblPasswordNumber = new CoolControls.CoolLabel();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Calibri", 9F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(42, 149);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 14);
            this.label1.TabIndex = 1;
            this.label1.Text = "First Name";
            this.label1.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Calibri", 9F);
            this.label2.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(391, 149);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 14);
            this.label2.TabIndex = 1;
            this.label2.Text = "Last Name";
            this.label2.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Calibri", 9F);
            this.label3.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(42, 226);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 14);
            this.label3.TabIndex = 1;
            this.label3.Text = "Email";
            this.label3.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Calibri", 9F);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(391, 226);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 14);
            this.label4.TabIndex = 1;
            this.label4.Text = "Timezone";
            this.label4.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Calibri", 9F);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label5.Location = new System.Drawing.Point(42, 304);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 14);
            this.label5.TabIndex = 1;
            this.label5.Text = "Password";
            this.label5.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Calibri", 9F);
            this.label6.ForeColor = System.Drawing.Color.FromArgb(85, 108, 155);
            this.label6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label6.Location = new System.Drawing.Point(391, 304);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 14);
            this.label6.TabIndex = 1;
            this.label6.Text = "Re-enter password";
            this.label6.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.cmbTimezone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTimezone.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTimezone.FormattingEnabled = true;
            this.cmbTimezone.Items.AddRange(new object[] {
            "(GMT-11:00) Apia",
            "(GMT-11:00) Midway",
            "(GMT-11:00) Niue",
            "(GMT-11:00) Pago Pago",
            "(GMT-10:00) Fakaofo",
            "(GMT-10:00) Hawaii Time",
            "(GMT-10:00) Johnston",
            "(GMT-10:00) Rarotonga",
            "(GMT-10:00) Tahiti",
            "(GMT-09:30) Marquesas",
            "(GMT-09:00) Alaska Time",
            "(GMT-09:00) Gambier",
            "(GMT-08:00) Pacific Time",
            "(GMT-08:00) Pacific Time - Tijuana",
            "(GMT-08:00) Pacific Time - Vancouver",
            "(GMT-08:00) Pacific Time - Whitehorse",
            "(GMT-08:00) Pitcairn",
            "(GMT-07:00) Mountain Time - Dawson Creek",
            "(GMT-07:00) Mountain Time (America/Denver)",
            "(GMT-07:00) Mountain Time - Edmonton",
            "(GMT-07:00) Mountain Time - Hermosillo",
            "(GMT-07:00) Mountain Time - Chihuahua, Mazatlan",
            "(GMT-07:00) Mountain Time - Arizona",
            "(GMT-07:00) Mountain Time - Yellowknife",
            "(GMT-06:00) Belize",
            "(GMT-06:00) Central Time",
            "(GMT-06:00) Costa Rica",
            "(GMT-06:00) El Salvador",
            "(GMT-06:00) Guatemala",
            "(GMT-06:00) Managua",
            "(GMT-06:00) Central Time - Mexico City",
            "(GMT-06:00) Central Time - Regina",
            "(GMT-06:00) Central Time (America/Tegucigalpa)",
            "(GMT-06:00) Central Time - Winnipeg",
            "(GMT-06:00) Easter Island",
            "(GMT-06:00) Galapagos",
            "(GMT-05:00) Bogota",
            "(GMT-05:00) Cayman",
            "(GMT-05:00) Grand Turk",
            "(GMT-05:00) Guayaquil",
            "(GMT-05:00) Havana",
            "(GMT-05:00) Eastern Time - Iqaluit",
            "(GMT-05:00) Jamaica",
            "(GMT-05:00) Lima",
            "(GMT-05:00) Eastern Time - Montreal",
            "(GMT-05:00) Eastern Time - New York",
            "(GMT-05:00) Nassau",
            "(GMT-05:00) Eastern Time",
            "(GMT-05:00) Panama",
            "(GMT-05:00) Port-au-Prince",
            "(GMT-05:00) Eastern Time - Toronto",
            "(GMT-04:30) Caracas",
            "(GMT-04:00) Anguilla",
            "(GMT-04:00) Antigua",
            "(GMT-04:00) Aruba",
            "(GMT-04:00) Asuncion",
            "(GMT-04:00) Barbados",
            "(GMT-04:00) Boa Vista",
            "(GMT-04:00) Campo Grande",
            "(GMT-04:00) Cuiaba",
            "(GMT-04:00) Curacao",
            "(GMT-04:00) Dominica",
            "(GMT-04:00) Grenada",
            "(GMT-04:00) Guadeloupe",
            "(GMT-04:00) Guyana",
            "(GMT-04:00) Atlantic Time - Halifax",
            "(GMT-04:00) La Paz",
            "(GMT-04:00) Manaus",
            "(GMT-04:00) Martinique",
            "(GMT-04:00) Montserrat",
            "(GMT-04:00) Port of Spain",
            "(GMT-04:00) Porto Velho",
            "(GMT-04:00) Puerto Rico",
            "(GMT-04:00) Rio Branco",
            "(GMT-04:00) Santiago",
            "(GMT-04:00) Santo Domingo",
            "(GMT-04:00) St. Kitts",
            "(GMT-04:00) St. Lucia",
            "(GMT-04:00) St. Thomas",
            "(GMT-04:00) St. Vincent",
            "(GMT-04:00) Thule",
            "(GMT-04:00) Tortola",
            "(GMT-04:00) Palmer",
            "(GMT-04:00) Bermuda",
            "(GMT-04:00) Stanley",
            "(GMT-03:30) Newfoundland Time - St. Johns",
            "(GMT-03:00) Araguaina",
            "(GMT-03:00) Buenos Aires",
            "(GMT-03:00) Salvador",
            "(GMT-03:00) Belem",
            "(GMT-03:00) Cayenne",
            "(GMT-03:00) Fortaleza",
            "(GMT-03:00) Godthab",
            "(GMT-03:00) Maceio",
            "(GMT-03:00) Miquelon",
            "(GMT-03:00) Montevideo",
            "(GMT-03:00) Paramaribo",
            "(GMT-03:00) Recife",
            "(GMT-03:00) Sao Paulo",
            "(GMT-03:00) Rothera",
            "(GMT-02:00) Noronha",
            "(GMT-02:00) South Georgia",
            "(GMT-01:00) Scoresbysund",
            "(GMT-01:00) Azores",
            "(GMT-01:00) Cape Verde",
            "(GMT+00:00) Abidjan",
            "(GMT+00:00) Accra",
            "(GMT+00:00) Bamako",
            "(GMT+00:00) Banjul",
            "(GMT+00:00) Bissau",
            "(GMT+00:00) Casablanca",
            "(GMT+00:00) Conakry",
            "(GMT+00:00) Dakar",
            "(GMT+00:00) El Aaiun",
            "(GMT+00:00) Freetown",
            "(GMT+00:00) Lome",
            "(GMT+00:00) Monrovia",
            "(GMT+00:00) Nouakchott",
            "(GMT+00:00) Ouagadougou",
            "(GMT+00:00) Sao Tome",
            "(GMT+00:00) Danmarkshavn",
            "(GMT+00:00) Canary Islands",
            "(GMT+00:00) Faeroe",
            "(GMT+00:00) Reykjavik",
            "(GMT+00:00) St Helena",
            "(GMT+00:00) GMT (no daylight saving)",
            "(GMT+00:00) Dublin",
            "(GMT+00:00) Lisbon",
            "(GMT+00:00) London",
            "(GMT+01:00) Algiers",
            "(GMT+01:00) Bangui",
            "(GMT+01:00) Brazzaville",
            "(GMT+01:00) Ceuta",
            "(GMT+01:00) Douala",
            "(GMT+01:00) Kinshasa",
            "(GMT+01:00) Lagos",
            "(GMT+01:00) Libreville",
            "(GMT+01:00) Luanda",
            "(GMT+01:00) Malabo",
            "(GMT+01:00) Ndjamena",
            "(GMT+01:00) Niamey",
            "(GMT+01:00) Porto-Novo",
            "(GMT+01:00) Tunis",
            "(GMT+01:00) Windhoek",
            "(GMT+01:00) Amsterdam",
            "(GMT+01:00) Andorra",
            "(GMT+01:00) Central European Time (Europe/Belgrade)",
            "(GMT+01:00) Berlin",
            "(GMT+01:00) Brussels",
            "(GMT+01:00) Budapest",
            "(GMT+01:00) Copenhagen",
            "(GMT+01:00) Gibraltar",
            "(GMT+01:00) Luxembourg",
            "(GMT+01:00) Madrid",
            "(GMT+01:00) Malta",
            "(GMT+01:00) Monaco",
            "(GMT+01:00) Oslo",
            "(GMT+01:00) Paris",
            "(GMT+01:00) Central European Time (Europe/Prague)",
            "(GMT+01:00) Rome",
            "(GMT+01:00) Stockholm",
            "(GMT+01:00) Tirane",
            "(GMT+01:00) Vaduz",
            "(GMT+01:00) Vienna",
            "(GMT+01:00) Warsaw",
            "(GMT+01:00) Zurich",
            "(GMT+02:00) Blantyre",
            "(GMT+02:00) Bujumbura",
            "(GMT+02:00) Cairo",
            "(GMT+02:00) Gaborone",
            "(GMT+02:00) Harare",
            "(GMT+02:00) Johannesburg",
            "(GMT+02:00) Kigali",
            "(GMT+02:00) Lubumbashi",
            "(GMT+02:00) Lusaka",
            "(GMT+02:00) Maputo",
            "(GMT+02:00) Maseru",
            "(GMT+02:00) Mbabane",
            "(GMT+02:00) Tripoli",
            "(GMT+02:00) Amman",
            "(GMT+02:00) Beirut",
            "(GMT+02:00) Damascus",
            "(GMT+02:00) Gaza",
            "(GMT+02:00) Jerusalem",
            "(GMT+02:00) Nicosia",
            "(GMT+02:00) Athens",
            "(GMT+02:00) Bucharest",
            "(GMT+02:00) Chisinau",
            "(GMT+02:00) Helsinki",
            "(GMT+02:00) Istanbul",
            "(GMT+02:00) Moscow-01 - Kaliningrad",
            "(GMT+02:00) Kiev",
            "(GMT+02:00) Minsk",
            "(GMT+02:00) Riga",
            "(GMT+02:00) Sofia",
            "(GMT+02:00) Tallinn",
            "(GMT+02:00) Vilnius",
            "(GMT+03:00) Addis Ababa",
            "(GMT+03:00) Asmera",
            "(GMT+03:00) Dar es Salaam",
            "(GMT+03:00) Djibouti",
            "(GMT+03:00) Kampala",
            "(GMT+03:00) Khartoum",
            "(GMT+03:00) Mogadishu",
            "(GMT+03:00) Nairobi",
            "(GMT+03:00) Syowa",
            "(GMT+03:00) Aden",
            "(GMT+03:00) Baghdad",
            "(GMT+03:00) Bahrain",
            "(GMT+03:00) Kuwait",
            "(GMT+03:00) Qatar",
            "(GMT+03:00) Riyadh",
            "(GMT+03:00) Moscow+00",
            "(GMT+03:00) Moscow+00 - Samara",
            "(GMT+03:00) Antananarivo",
            "(GMT+03:00) Comoro",
            "(GMT+03:00) Mayotte",
            "(GMT+03:30) Tehran",
            "(GMT+04:00) Baku",
            "(GMT+04:00) Dubai",
            "(GMT+04:00) Muscat",
            "(GMT+04:00) Tbilisi",
            "(GMT+04:00) Yerevan",
            "(GMT+04:00) Mahe",
            "(GMT+04:00) Mauritius",
            "(GMT+04:00) Reunion",
            "(GMT+04:30) Kabul",
            "(GMT+05:00) Mawson",
            "(GMT+05:00) Aqtau",
            "(GMT+05:00) Aqtobe",
            "(GMT+05:00) Ashgabat",
            "(GMT+05:00) Dushanbe",
            "(GMT+05:00) Karachi",
            "(GMT+05:00) Tashkent",
            "(GMT+05:00) Moscow+02 - Yekaterinburg",
            "(GMT+05:00) Kerguelen",
            "(GMT+05:00) Maldives",
            "(GMT+05:30) India Standard Time",
            "(GMT+05:30) Colombo",
            "(GMT+05:45) Katmandu",
            "(GMT+06:00) Vostok",
            "(GMT+06:00) Almaty",
            "(GMT+06:00) Bishkek",
            "(GMT+06:00) Dhaka",
            "(GMT+06:00) Moscow+03 - Omsk, Novosibirsk",
            "(GMT+06:00) Thimphu",
            "(GMT+06:00) Chagos",
            "(GMT+06:30) Rangoon",
            "(GMT+06:30) Cocos",
            "(GMT+07:00) Davis",
            "(GMT+07:00) Bangkok",
            "(GMT+07:00) Hovd",
            "(GMT+07:00) Jakarta",
            "(GMT+07:00) Moscow+04 - Krasnoyarsk",
            "(GMT+07:00) Phnom Penh",
            "(GMT+07:00) Hanoi",
            "(GMT+07:00) Vientiane",
            "(GMT+07:00) Christmas",
            "(GMT+08:00) Casey",
            "(GMT+08:00) Brunei",
            "(GMT+08:00) Choibalsan",
            "(GMT+08:00) Hong Kong",
            "(GMT+08:00) Moscow+05 - Irkutsk",
            "(GMT+08:00) Kuala Lumpur",
            "(GMT+08:00) Macau",
            "(GMT+08:00) Makassar",
            "(GMT+08:00) Manila",
            "(GMT+08:00) China Time - Beijing",
            "(GMT+08:00) Singapore",
            "(GMT+08:00) Taipei",
            "(GMT+08:00) Ulaanbaatar",
            "(GMT+08:00) Western Time - Perth",
            "(GMT+09:00) Dili",
            "(GMT+09:00) Jayapura",
            "(GMT+09:00) Pyongyang",
            "(GMT+09:00) Seoul",
            "(GMT+09:00) Tokyo",
            "(GMT+09:00) Moscow+06 - Yakutsk",
            "(GMT+09:00) Palau",
            "(GMT+09:30) Central Time - Adelaide",
            "(GMT+09:30) Central Time - Darwin",
            "(GMT+10:00) Dumont D'Urville",
            "(GMT+10:00) Moscow+07 - Yuzhno-Sakhalinsk",
            "(GMT+10:00) Eastern Time - Brisbane",
            "(GMT+10:00) Eastern Time - Hobart",
            "(GMT+10:00) Eastern Time - Melbourne, Sydney",
            "(GMT+10:00) Guam",
            "(GMT+10:00) Port Moresby",
            "(GMT+10:00) Saipan",
            "(GMT+10:00) Truk",
            "(GMT+11:00) Moscow+08 - Petropavlovsk-Kamchatskiy",
            "(GMT+11:00) Moscow+08 - Magadan",
            "(GMT+11:00) Efate",
            "(GMT+11:00) Guadalcanal",
            "(GMT+11:00) Kosrae",
            "(GMT+11:00) Noumea",
            "(GMT+11:00) Ponape",
            "(GMT+11:30) Norfolk",
            "(GMT+12:00) Auckland",
            "(GMT+12:00) Fiji",
            "(GMT+12:00) Funafuti",
            "(GMT+12:00) Kwajalein",
            "(GMT+12:00) Majuro",
            "(GMT+12:00) Nauru",
            "(GMT+12:00) Tarawa",
            "(GMT+12:00) Wake",
            "(GMT+12:00) Wallis",
            "(GMT+13:00) Enderbury",
            "(GMT+13:00) Tongatapu",
            "(GMT+14:00) Kiritimati"});
            this.cmbTimezone.Location = new System.Drawing.Point(394, 246);
            this.cmbTimezone.Name = "cmbTimezone";
            this.cmbTimezone.Size = new System.Drawing.Size(322, 26);
            this.cmbTimezone.TabIndex = 4;
            this.cmbTimezone.SelectedIndexChanged += new System.EventHandler(this.cmbTimezone_SelectedIndexChanged);

            this.txtFirstName.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFirstName.ForeColor = System.Drawing.Color.Black;
            this.txtFirstName.Location = new System.Drawing.Point(45, 166);
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(322, 26);
            this.txtFirstName.TabIndex = 0;
            this.txtFirstName.TextChanged += new System.EventHandler(this.txtFirstName_TextChanged);
            this.txtFirstName.Leave += new System.EventHandler(this.txtFirstName_Leave);

            this.txtLastName.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLastName.ForeColor = System.Drawing.Color.Black;
            this.txtLastName.Location = new System.Drawing.Point(394, 166);
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(322, 26);
            this.txtLastName.TabIndex = 1;
            this.txtLastName.TextChanged += new System.EventHandler(this.txtLastName_TextChanged);
            this.txtLastName.Leave += new System.EventHandler(this.txtLastName_Leave);

            this.txtEmail.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.Color.Black;
            this.txtEmail.Location = new System.Drawing.Point(45, 246);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(322, 26);
            this.txtEmail.TabIndex = 3;
            this.txtEmail.TextChanged += new System.EventHandler(this.txtEmail_TextChanged);
            this.txtEmail.Leave += new System.EventHandler(this.txtEmail_Leave);

            this.txtPassword.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword.ForeColor = System.Drawing.Color.Black;
            this.txtPassword.Location = new System.Drawing.Point(45, 321);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(322, 26);
            this.txtPassword.TabIndex = 5;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.txtPassword.Leave += new System.EventHandler(this.txtPassword_Leave);

            this.txtPassword2.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPassword2.ForeColor = System.Drawing.Color.Black;
            this.txtPassword2.Location = new System.Drawing.Point(394, 321);
            this.txtPassword2.Name = "txtPassword2";
            this.txtPassword2.Size = new System.Drawing.Size(322, 26);
            this.txtPassword2.TabIndex = 6;
            this.txtPassword2.UseSystemPasswordChar = true;
            this.txtPassword2.TextChanged += new System.EventHandler(this.txtPassword2_TextChanged);
            this.txtPassword2.Leave += new System.EventHandler(this.txtPassword2_Leave);

            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(460, 392);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(125, 29);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.btnCreate.Enabled = false;
            this.btnCreate.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCreate.Location = new System.Drawing.Point(591, 392);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(125, 29);
            this.btnCreate.TabIndex = 7;
            this.btnCreate.Text = "Create Account";
            this.btnCreate.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);

            this.lblCreating.AutoSize = true;
            this.lblCreating.BackColor = System.Drawing.Color.Transparent;
            this.lblCreating.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreating.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCreating.Location = new System.Drawing.Point(88, 396);
            this.lblCreating.Name = "lblCreating";
            this.lblCreating.Size = new System.Drawing.Size(183, 18);
            this.lblCreating.TabIndex = 9;
            this.lblCreating.Text = "Creating your new account...";
            this.lblCreating.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblCreating.Visible = false;

            this.bgwValidateEmail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwValidateEmail_DoWork);
            this.bgwValidateEmail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwValidateEmail_RunWorkerCompleted);

            this.lblEmailCheck.AutoSize = true;
            this.lblEmailCheck.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailCheck.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailCheck.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmailCheck.Location = new System.Drawing.Point(63, 275);
            this.lblEmailCheck.Name = "lblEmailCheck";
            this.lblEmailCheck.Size = new System.Drawing.Size(131, 15);
            this.lblEmailCheck.TabIndex = 11;
            this.lblEmailCheck.Text = "Checking availability...";
            this.lblEmailCheck.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblEmailCheck.Visible = false;

            this.lblEmailStatus.AutoSize = true;
            this.lblEmailStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailStatus.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailStatus.ForeColor = System.Drawing.Color.Red;
            this.lblEmailStatus.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmailStatus.Location = new System.Drawing.Point(42, 275);
            this.lblEmailStatus.Name = "lblEmailStatus";
            this.lblEmailStatus.Size = new System.Drawing.Size(80, 15);
            this.lblEmailStatus.TabIndex = 12;
            this.lblEmailStatus.Text = "EMAIL STATUS";
            this.lblEmailStatus.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.lblFirstNameEmpty.AutoSize = true;
            this.lblFirstNameEmpty.BackColor = System.Drawing.Color.Transparent;
            this.lblFirstNameEmpty.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFirstNameEmpty.ForeColor = System.Drawing.Color.Red;
            this.lblFirstNameEmpty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFirstNameEmpty.Location = new System.Drawing.Point(42, 194);
            this.lblFirstNameEmpty.Name = "lblFirstNameEmpty";
            this.lblFirstNameEmpty.Size = new System.Drawing.Size(133, 15);
            this.lblFirstNameEmpty.TabIndex = 13;
            this.lblFirstNameEmpty.Text = "This field is mandatory";
            this.lblFirstNameEmpty.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblFirstNameEmpty.Visible = false;

            this.lblLastNameEmpty.AutoSize = true;
            this.lblLastNameEmpty.BackColor = System.Drawing.Color.Transparent;
            this.lblLastNameEmpty.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastNameEmpty.ForeColor = System.Drawing.Color.Red;
            this.lblLastNameEmpty.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLastNameEmpty.Location = new System.Drawing.Point(391, 194);
            this.lblLastNameEmpty.Name = "lblLastNameEmpty";
            this.lblLastNameEmpty.Size = new System.Drawing.Size(133, 15);
            this.lblLastNameEmpty.TabIndex = 13;
            this.lblLastNameEmpty.Text = "This field is mandatory";
            this.lblLastNameEmpty.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblLastNameEmpty.Visible = false;

            this.bgwCreateAccount.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwCreateAccount_DoWork);
            this.bgwCreateAccount.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwCreateAccount_RunWorkerCompleted);

            this.lblPasswordSize.AutoSize = true;
            this.lblPasswordSize.BackColor = System.Drawing.Color.Transparent;
            this.lblPasswordSize.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordSize.ForeColor = System.Drawing.Color.Red;
            this.lblPasswordSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPasswordSize.Location = new System.Drawing.Point(42, 349);
            this.lblPasswordSize.Name = "lblPasswordSize";
            this.lblPasswordSize.Size = new System.Drawing.Size(226, 15);
            this.lblPasswordSize.TabIndex = 14;
            this.lblPasswordSize.Text = "Password must be at least 6 characters ";
            this.lblPasswordSize.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblPasswordSize.Visible = false;

            this.lblPasswordMatch.AutoSize = true;
            this.lblPasswordMatch.BackColor = System.Drawing.Color.Transparent;
            this.lblPasswordMatch.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordMatch.ForeColor = System.Drawing.Color.Red;
            this.lblPasswordMatch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPasswordMatch.Location = new System.Drawing.Point(391, 349);
            this.lblPasswordMatch.Name = "lblPasswordMatch";
            this.lblPasswordMatch.Size = new System.Drawing.Size(135, 15);
            this.lblPasswordMatch.TabIndex = 14;
            this.lblPasswordMatch.Text = "Passwords don't match";
            this.lblPasswordMatch.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblPasswordMatch.Visible = false;

            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(84, 108, 151);
            this.lblTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTitle.Location = new System.Drawing.Point(40, 88);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(70, 26);
            this.lblTitle.TabIndex = 15;
            this.lblTitle.Text = "Signup";
            this.lblTitle.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            this.busyEmailCheck.BackColor = System.Drawing.Color.Transparent;
            this.busyEmailCheck.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("busyEmailCheck.BackgroundImage")));
            this.busyEmailCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.busyEmailCheck.Font = new System.Drawing.Font("Calibri", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.busyEmailCheck.Location = new System.Drawing.Point(43, 272);
            this.busyEmailCheck.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.busyEmailCheck.MaximumSize = new System.Drawing.Size(48, 48);
            this.busyEmailCheck.Name = "busyEmailCheck";
            this.busyEmailCheck.Size = new System.Drawing.Size(18, 18);
            this.busyEmailCheck.TabIndex = 10;
            this.busyEmailCheck.Visible = false;

            this.busyAnimation.BackColor = System.Drawing.Color.Transparent;
            this.busyAnimation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("busyAnimation.BackgroundImage")));
            this.busyAnimation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.busyAnimation.Location = new System.Drawing.Point(35, 381);
            this.busyAnimation.MaximumSize = new System.Drawing.Size(48, 48);
            this.busyAnimation.Name = "busyAnimation";
            this.busyAnimation.Size = new System.Drawing.Size(48, 48);
            this.busyAnimation.TabIndex = 10;
            this.busyAnimation.Visible = false;

            this.lblPasswordNumber.AutoSize = true;
            this.lblPasswordNumber.BackColor = System.Drawing.Color.Transparent;
            this.lblPasswordNumber.Font = new System.Drawing.Font("Calibri", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPasswordNumber.ForeColor = System.Drawing.Color.Red;
            this.lblPasswordNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPasswordNumber.Location = new System.Drawing.Point(42, 350);
            this.lblPasswordNumber.Name = "lblPasswordNumber";
            this.lblPasswordNumber.Size = new System.Drawing.Size(235, 15);
            this.lblPasswordNumber.TabIndex = 16;
            this.lblPasswordNumber.Text = "Password must contain at least 1 number";
            this.lblPasswordNumber.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            this.lblPasswordNumber.Visible = false;

            this.AcceptButton = this.btnCreate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(762, 441);
            this.Controls.Add(this.lblPasswordNumber);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblPasswordMatch);
            this.Controls.Add(this.lblPasswordSize);
            this.Controls.Add(this.lblLastNameEmpty);
            this.Controls.Add(this.lblFirstNameEmpty);
            this.Controls.Add(this.lblEmailStatus);
            this.Controls.Add(this.lblEmailCheck);
            this.Controls.Add(this.busyEmailCheck);
            this.Controls.Add(this.busyAnimation);
            this.Controls.Add(this.lblCreating);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.txtLastName);
            this.Controls.Add(this.txtPassword2);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtFirstName);
            this.Controls.Add(this.cmbTimezone);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSignup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Signup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSignup_FormClosing);
            this.Load += new System.EventHandler(this.frmSignup_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmSignup_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    /// <summary>
    /// Snapshot of the form fields, filled on the UI thread and passed as the argument to the
    /// account worker; Timezone holds the TimezonesAPI value, not the text displayed in the list.
    /// </summary>
    internal class SignupFormState
    {
        public string FirstName;
        public string LastName;
        public string Timezone;
        public string Password;
        public string Email;
    }
}
