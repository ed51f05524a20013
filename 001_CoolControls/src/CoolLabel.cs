using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CoolControls
{
    /// <summary>
    /// A modern label control.
    /// </summary>
    public class CoolLabel : Label
    {
        public CoolLabel()
            : base()
        {
        }



        #region Properties
        /// <summary>
        /// SystemDefault leaves the text smoothing the same as a plain Label.
        /// </summary>
        private System.Drawing.Text.TextRenderingHint _hint = System.Drawing.Text.TextRenderingHint.SystemDefault;
        /// <summary>
        /// Specifies the Text Rendering Hint for this object.
        /// </summary>
        public System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get { return _hint; }
            set { _hint = value; }
        }

        /// <summary>
        /// A rewrite of the Render Event so the Text Rendering Hint is applied
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // The hint must be set before base.OnPaint, because the base draws the text with this
            // Graphics.
            pe.Graphics.TextRenderingHint = this.TextRenderingHint;
            base.OnPaint(pe);
        }
        #endregion
    }
}
