/*
 * A test form in which a custom vertical scrollbar moves a tall panel. UpdateScrolling sizes the
 * scrollbar range to fit the panel, and each value change sets the panel's Top. Clicking the panel
 * shrinks it to 200 pixels and recomputes the range.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoolControls;

namespace BellaTra
{
    public class frmTestScroll : System.Windows.Forms.Form
    {
        private CoolControls.CoolVScrollbar Scrollbar;
        private System.Windows.Forms.Panel pnlScroll;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.Scrollbar = new CoolControls.CoolVScrollbar();
            this.pnlScroll = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // Scrollbar
            // 
            this.Scrollbar.BackColor = System.Drawing.Color.Transparent;
            this.Scrollbar.Dock = System.Windows.Forms.DockStyle.Right;
            this.Scrollbar.LargeChange = 100;
            this.Scrollbar.Location = new System.Drawing.Point(545, 0);
            this.Scrollbar.Maximum = 2000;
            this.Scrollbar.Minimum = 0;
            this.Scrollbar.Name = "Scrollbar";
            this.Scrollbar.Padding = new System.Windows.Forms.Padding(6);
            this.Scrollbar.ScrollColor = System.Drawing.SystemColors.ControlText;
            this.Scrollbar.Size = new System.Drawing.Size(23, 306);
            this.Scrollbar.SmallChange = 1;
            this.Scrollbar.TabIndex = 0;
            this.Scrollbar.Value = 0;
            this.Scrollbar.ValueChanged += new System.EventHandler(this.Scrollbar_ValueChanged);
            // 
            // pnlScroll
            // 
            this.pnlScroll.BackgroundImage = global::BellaTra.Properties.Resources.taskin_64;
            this.pnlScroll.Location = new System.Drawing.Point(68, 12);
            this.pnlScroll.Name = "pnlScroll";
            this.pnlScroll.Size = new System.Drawing.Size(449, 1280);
            this.pnlScroll.TabIndex = 1;
            this.pnlScroll.Click += new System.EventHandler(this.pnlScroll_Click);
            // 
            // frmTestScroll
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::BellaTra.Properties.Resources.background;
            this.ClientSize = new System.Drawing.Size(568, 306);
            this.Controls.Add(this.pnlScroll);
            this.Controls.Add(this.Scrollbar);
            this.Name = "frmTestScroll";
            this.Text = "frmTestScroll";
            this.Resize += new System.EventHandler(this.frmTestScroll_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private void UpdateScrolling()
        {
            // The range leaves a 20-pixel margin at the top and the bottom. A panel 1280 pixels
            // high in a client 306 pixels high gives a maximum of 1014. At that value the panel's
            // top is at -994 and its bottom at 286, which is 20 pixels above the client edge.
            Scrollbar.Maximum = pnlScroll.Height - ClientRectangle.Height + 40;
            Scrollbar.Minimum = 0;
            Scrollbar_ValueChanged(null, new EventArgs());
        }

        public frmTestScroll()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            UpdateScrolling();
            frmTestScroll_Resize(this, new EventArgs());
        }

        private void Scrollbar_ValueChanged(object sender, EventArgs e)
        {
            // At Value 0 the panel sits 20 pixels below the top of the client area.
            pnlScroll.Top = -Scrollbar.Value + 20;
        }

        private void frmTestScroll_Resize(object sender, EventArgs e)
        {
            pnlScroll.Left = 20;
            // Leaves 20 pixels on each side of the panel, to the left of the scrollbar.
            pnlScroll.Width = ClientRectangle.Width - Scrollbar.Width - 40;
            UpdateScrolling();
        }

        private void pnlScroll_Click(object sender, EventArgs e)
        {
            pnlScroll.Height = 200;
            UpdateScrolling();
        }
    }
}
