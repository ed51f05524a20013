namespace CoolControls
{
    partial class CoolVScrollbar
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timeDelay = new System.Windows.Forms.Timer(this.components);
            this.timeScroll = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timeDelay
            // 
            this.timeDelay.Interval = 500;
            this.timeDelay.Tick += new System.EventHandler(this.timeDelay_Tick);
            // 
            // timeScroll
            // 
            this.timeScroll.Tick += new System.EventHandler(this.timeScroll_Tick);
            // 
            // CoolVScrollbar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "CoolVScrollbar";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(15, 344);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CoolVScrollbar_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CoolVScrollbar_MouseDown);
            this.MouseEnter += new System.EventHandler(this.CoolVScrollbar_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.CoolVScrollbar_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CoolVScrollbar_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CoolVScrollbar_MouseUp);
            this.Resize += new System.EventHandler(this.CoolVScrollbar_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Delay before the auto-repeat scrolling starts
        /// </summary>
        private System.Windows.Forms.Timer timeDelay;

        /// <summary>
        /// Auto-repeat scrolling while the mouse is held down
        /// </summary>
        private System.Windows.Forms.Timer timeScroll;
    }
}
