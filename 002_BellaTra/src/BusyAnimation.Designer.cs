namespace BellaTra
{
    partial class BusyAnimation
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BusyAnimation));
        	this.timerAnimation = new System.Windows.Forms.Timer(this.components);
        	this.imlAnimation = new System.Windows.Forms.ImageList(this.components);
        	this.SuspendLayout();
        	// 
        	// timerAnimation
        	// 
        	this.timerAnimation.Enabled = true;
        	this.timerAnimation.Interval = 50;
        	this.timerAnimation.Tick += new System.EventHandler(this.timerAnimation_Tick);
        	// 
        	// imlAnimation
        	// 
        	this.imlAnimation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlAnimation.ImageStream")));
        	this.imlAnimation.TransparentColor = System.Drawing.Color.Transparent;
        	this.imlAnimation.Images.SetKeyName(0, "aero_busy_frame_0001.png");
        	this.imlAnimation.Images.SetKeyName(1, "aero_busy_frame_0002.png");
        	this.imlAnimation.Images.SetKeyName(2, "aero_busy_frame_0003.png");
        	this.imlAnimation.Images.SetKeyName(3, "aero_busy_frame_0004.png");
        	this.imlAnimation.Images.SetKeyName(4, "aero_busy_frame_0005.png");
        	this.imlAnimation.Images.SetKeyName(5, "aero_busy_frame_0006.png");
        	this.imlAnimation.Images.SetKeyName(6, "aero_busy_frame_0007.png");
        	this.imlAnimation.Images.SetKeyName(7, "aero_busy_frame_0008.png");
        	this.imlAnimation.Images.SetKeyName(8, "aero_busy_frame_0009.png");
        	this.imlAnimation.Images.SetKeyName(9, "aero_busy_frame_0010.png");
        	this.imlAnimation.Images.SetKeyName(10, "aero_busy_frame_0011.png");
        	this.imlAnimation.Images.SetKeyName(11, "aero_busy_frame_0012.png");
        	this.imlAnimation.Images.SetKeyName(12, "aero_busy_frame_0013.png");
        	this.imlAnimation.Images.SetKeyName(13, "aero_busy_frame_0014.png");
        	this.imlAnimation.Images.SetKeyName(14, "aero_busy_frame_0015.png");
        	this.imlAnimation.Images.SetKeyName(15, "aero_busy_frame_0016.png");
        	this.imlAnimation.Images.SetKeyName(16, "aero_busy_frame_0017.png");
        	this.imlAnimation.Images.SetKeyName(17, "aero_busy_frame_0018.png");
        	// 
        	// BusyAnimation
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        	this.DoubleBuffered = true;
        	this.MaximumSize = new System.Drawing.Size(48, 48);
        	this.Name = "BusyAnimation";
        	this.Size = new System.Drawing.Size(48, 48);
        	this.Load += new System.EventHandler(this.BusyAnimation_Load);
        	this.ResumeLayout(false);
        }

        #endregion
        
        private System.Windows.Forms.Timer timerAnimation;
        private System.Windows.Forms.ImageList imlAnimation;
    }
}
