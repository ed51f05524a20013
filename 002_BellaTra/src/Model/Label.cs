/*
 * Models a dashboard label with an id, title, color and timestamps, and draws it as a small
 * colored tag with GDI+. FromJSON builds one from an API response whose fields sit under a "label"
 * object. Measuring and drawing share a static font and a static 1x1-bitmap Graphics, so sizes can
 * be computed without a real surface. SetId re-keys the label in Program.p.Labels and swaps the id
 * inside every task that references it. Title changes and refreshes are handed to LabelController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;
using BellaTra.Model.Base;
using BellaTra.Controllers;
using System.Drawing;

namespace BellaTra.Model
{
    [Serializable]
    public class Label : DataObject, ILabel
    {
        public long idCreator{get;set;}
        public long idDashboard { get; set; }
        public String Title { get; set; }
        public Color Color { get; set; }
        public ApiDateTime TimeCreate
        {
            get { return _TimeCreate; }
            set { _TimeCreate = value; }
        }
        public ApiDateTime TimeLastchange
        {
            get { return _TimeLastchange; }
            set { _TimeLastchange = value; }
        }

        /// <summary>
        /// These public backing fields start as new ApiDateTime instances, so a label built by a
        /// constructor has non-null timestamps until they are assigned.
        /// </summary>
        public ApiDateTime _TimeCreate = new ApiDateTime();
        public ApiDateTime _TimeLastchange = new ApiDateTime();
        public int OrderPosition { get; set; }
        /// <summary>
        /// Standard draws the background in the label's own Color with white text; any other value
        /// draws a fixed light grey (228,228,228) with black text.
        /// </summary>
        public Model.TaskLabelColor TaskLabelColor = Model.TaskLabelColor.Standard;

        //----------------------------------
        // Interface
        //----------------------------------

        public string ShortTitle
        {
            get
            {
                if (String.IsNullOrEmpty(this.Title)) return "";

                string sTitle = Title.Trim();
                // Titles longer than 22 characters keep their first 21 plus an ellipsis, so a
                // 30-character title becomes 22 characters; a 22-character title is kept whole.
                if (sTitle.Length > 22) sTitle = sTitle.Substring(0, 21) + "…";

                return sTitle;
            }
        }

        public Size LabelTextSize
        {
            get
            {
                // Width is rounded up and height rounded down, so the text is never clipped
                // horizontally.
                localGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                System.Drawing.SizeF szTextSize = localGraphics.MeasureString(ShortTitle, fonDefault);

                return new System.Drawing.Size((int)Math.Ceiling(szTextSize.Width), (int)Math.Floor(szTextSize.Height));
            }
        }

        public Size LabelFullSize
        {
            get
            {
                // The 2 extra pixels give a 1-pixel margin on each side, because Draw writes the
                // text at x = 1.
                return this.LabelTextSize + new Size(2, 0);
            }
        }

        /// <summary>
        /// Background alpha used when a label is drawn as Active; otherwise it is fully opaque
        /// (255).
        /// </summary>
        const int nAlphaGlow = 180;

        static Font fonDefault = new Font("Calibri", 9f, FontStyle.Bold);
        static Bitmap bmWhiteDot;
        /// <summary>
        /// bmWhiteDot stays null until the first Draw call with a non-null Graphics runs
        /// InitializeGraphics.
        /// </summary>
        static bool GraphicsInitialized = false;
        static Graphics localGraphics = Graphics.FromImage(new System.Drawing.Bitmap(1, 1));
        

        public Label() { }
        public Label(string Title) { this.Title = Title; }
        public Label(string Title, Color Color) { this.Title = Title; this.Color = Color; }
        public Label(string Title, Color Color, long idDashboard)
        {
            this.Title = Title;
            this.Color = Color;
            this.idDashboard = idDashboard;
        }

        public void SetId(long NewId)
        {
            // OldId must be read before this.id is overwritten at the end, since both the
            // dictionary entry and the task references are found by it.
            long OldId = this.id;
            if (Program.p.Labels.ContainsKey(OldId)) Program.p.Labels.Remove(OldId);

            // Store this label under the new key.
            Program.p.Labels.Add(NewId, this);

            // Replace the old id in all tasks.
            foreach (var KVP in Program.p.Tasks)
            {
                // Only tasks that hold the old id are changed, and each gets the new id instead.
                if (KVP.Value.idLabels.Contains(OldId))
                {
                    KVP.Value.idLabels.Remove(OldId);
                    KVP.Value.idLabels.Add(NewId);
                }
            }

            this.id = NewId;
        }

        //----------------------------------
        // Public methods
        //----------------------------------

        public bool SetTitle(string Title)
        {
            return LabelController.SetLabelTitle(this, Title);
        }

        public bool Refresh()
        {
            return LabelController.Refresh(this);
        }

        //----------------------------------
        // Static methods
        //----------------------------------

        public static Label FromJSON(string JSONString)
        {
            try
            {
                JObject json = JObject.Parse(JSONString);
                Label l = new Label();

                // Each field is looked up by a JSON path below the "label" object.
                l.id = ApiHelper.IdFromToken(json.SelectToken("label.id_label"));
                l.idDashboard = ApiHelper.IdFromToken(json.SelectToken("label.id_dashboard"));
                l.idCreator = ApiHelper.IdFromToken(json.SelectToken("label.id_creator"));
                l.Title = ApiHelper.StringFromToken(json.SelectToken("label.title"));
                l.TimeCreate = ApiHelper.DateFromToken(json.SelectToken("label.time_create"));
                l.TimeLastchange = ApiHelper.DateFromToken(json.SelectToken("label.time_lastchange"));
                l.Deleted = ApiHelper.FlagFromToken(json.SelectToken("label.deleted"));
                // The color is expected as "#RRGGBB": the first character is dropped and three hex
                // pairs are parsed, so "#FF8000" gives R=255, G=128, B=0. A short or non-hex
                // string makes Substring or Convert throw, and the catch below rewraps that.
                string sColor = ApiHelper.StringFromToken(json.SelectToken("label.color")).Substring(1);
                // Convert HTML color
                l.Color = Color.FromArgb(Convert.ToInt16(sColor.Substring(0, 2), 16), Convert.ToInt16(sColor.Substring(2, 2), 16), Convert.ToInt16(sColor.Substring(4, 2), 16));

                return l;
            } 
            catch (Exception e)
            {
                // The original exception is kept as the inner exception.
                throw new ParseException("Cannot Parse Label from JSON -- "+e.Message, e);
            }
        }

        //----------------------------------
        // Methods
        //----------------------------------

        public override string ToString() { return Title; }

        public Size Draw(Graphics g, Point p, bool Active = false)
        {
            // With no Graphics nothing is drawn, but the size is still returned, so callers can
            // lay out labels by measuring alone.
            if (g == null) return LabelFullSize;

            var mat = g.Transform;

            string sTitle = this.ShortTitle;

            if (!GraphicsInitialized)
                InitializeGraphics();

            Brush brush = new SolidBrush(Color.FromArgb(Active ? nAlphaGlow : 255, TaskLabelColor == Model.TaskLabelColor.Standard ? this.Color : Color.FromArgb(228, 228, 228)));

            // After this translation, all drawing below uses coordinates relative to p.
            g.TranslateTransform(p.X, p.Y);

            // Draw background color
            RectangleF rBack = new RectangleF(new Point(0, 0), LabelFullSize);
            g.FillRectangle(brush, rBack);
            brush.Dispose();

            // Draw edges
            g.DrawImageUnscaled(bmWhiteDot, 0, 0);
            // A white pixel goes on each corner; for a 40x15 label the dots land at (0,0), (39,0),
            // (0,14) and (39,14).
            g.DrawImageUnscaled(bmWhiteDot, (int)rBack.Width - 1, 0);
            g.DrawImageUnscaled(bmWhiteDot, 0, (int)rBack.Height - 1);
            g.DrawImageUnscaled(bmWhiteDot, (int)rBack.Width - 1, (int)rBack.Height - 1);

            // Draw text
            g.DrawString(sTitle, fonDefault, TaskLabelColor == Model.TaskLabelColor.Standard ? Brushes.White : Brushes.Black, new Point(1, 0));

            // Restoring the saved transform undoes the translation, so the caller's Graphics is
            // left as it was.
            g.Transform = mat;

            // This matches LabelFullSize, the same value returned when there is no Graphics.
            return rBack.Size.ToSize();
        }

        private static void InitializeGraphics()
        {
            bmWhiteDot = new Bitmap(1, 1);
            bmWhiteDot.SetPixel(0, 0, Color.White);
            GraphicsInitialized = true;
        }

        private static Color BlendColors(Color c1, Color c2, float alpha)
        {
            // Linear interpolation per channel: alpha 0 gives c1 and 1 gives c2; blending red 0
            // toward 200 at 0.25 gives 50, and fractions are truncated by the int cast.
            float r = alpha * c2.R + (1f - alpha) * c1.R;
            float g = alpha * c2.G + (1f - alpha) * c1.G;
            float b = alpha * c2.B + (1f - alpha) * c1.B;

            return Color.FromArgb((int)r, (int)g, (int)b);
        }
    }
}
