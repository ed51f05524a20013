/*
 * Cycles through the image list's frames as the control's stretched background, one frame per
 * timer tick, so the control plays a looping animation; Load shows frame 0 first.
 */
using System;
using System.Windows.Forms;

namespace BellaTra
{
    /// <summary>
    /// Summary description for busy_animation.
    /// </summary>
    public partial class BusyAnimation : UserControl
    {
        #region private vars
        private int nFrame = 0;
        #endregion

        /// <summary>
        /// Default constructor for the busy_animation
        /// </summary>
        public BusyAnimation()
        {
            InitializeComponent();
        }
        #region EventHandlers
        private void timerAnimation_Tick(object sender, EventArgs e)
        {
            nFrame++;
            // Wraps after the last frame: with 18 images, index 17 becomes 18, which exceeds 17,
            // so it resets to 0.
            if (nFrame > imlAnimation.Images.Count - 1) nFrame = 0;
            this.BackgroundImage = imlAnimation.Images[nFrame];
        }
        #endregion

        private void BusyAnimation_Load(object sender, EventArgs e)
        {
            this.BackgroundImage = imlAnimation.Images[0];
        }
    }
}
