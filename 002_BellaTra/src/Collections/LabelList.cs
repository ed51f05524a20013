/*
 * Holds labels parsed from a JSON "labels" array, compares lists by label id, and paints the
 * labels in a row or in wrapped rows. FromJSON builds each entry through Label.FromJSON. Render
 * lays labels out left to right from the corner of the target bounds. With no labels it draws a
 * "Label It" prompt and an add icon instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using BellaTra.Exceptions;
using BellaTra.Model;
using BellaTra.Properties;

namespace BellaTra.Collections {
    /// <summary>
    /// A collection of JSON-related objects that utilize 
    /// the ILabel interface
    /// </summary>
    [global::System.Serializable]
    public class LabelList : List<Label> {
        #region CONSTANT DECLARATIONS
        /// <summary>
        /// Gap in pixels between neighbouring labels and, when wrapping, between rows.
        /// </summary>
        private const Int32 pxLabelPadding = 4;
        #endregion
        #region STATIC DECLARATIONS
        /// <summary>
        /// Font, color and brush for the empty-list prompt; being static, every list shares one
        /// instance of each.
        /// </summary>
        static Font fonLabelIt = new Font("Calibri", 9f);
        static Color colLabelIt = Color.FromArgb(68, 68, 68);
        static Brush bLabelIt = new SolidBrush(colLabelIt);
        #endregion

        #region Static Methods
        public static LabelList FromJSON(String JSONString) {
            try {
                LabelList labels = new LabelList();
                JObject obj = JObject.Parse(JSONString);
                JToken[] tokens;
                // A missing "labels" key throws here, but the catch below wraps it again, so
                // callers see the outer message with this one appended.
                if(obj["labels"] != null)
                    tokens = obj["labels"].ToArray();
                else
                    throw new ParseException("No label-related JSON objects were found in the given string.");
                foreach(JToken token in tokens)
                    labels.Add(Label.FromJSON(token.ToString()));
                return labels;
            }
            catch(Exception ex) {
                throw new ParseException("Cannot Parse LabelList from JSON -- " + ex.Message, ex);
            }
        }
        #endregion

        /// <summary>
        /// Checks to see if two different label lists contain the same labels
        /// </summary>
        /// <param name="compare">label list to compare</param>
        /// <returns>True if the content id values match each other, false if not</returns>
        public Boolean MatchesList(LabelList compare) {
            // Counts must be equal. Each id of this list that compare contains is then recorded
            // once, and the lists match only if that distinct count reaches this list's count:
            // {1,2} against {2,1} matches, but {1,1} against {1,2} records one id out of two and
            // fails.
            if(this.Count != compare.Count) return false;
            else {
                List<Int64> matches = new List<Int64>();

                foreach(Label l in this)
                    if(compare.Any(s => s.id == l.id) && !matches.Contains(l.id)) matches.Add(l.id);

                if(matches.Count == this.Count) return true;
                else return false;
            }
        }

        /// <summary>
        /// Checks to see if two different label lists contain the same labels
        /// </summary>
        /// <param name="compare">id list to compare</param>
        /// <returns>True if the content id values match each other, false if not</returns>
        public Boolean MatchesList(List<Int64> compare) {
            if(this.Count != compare.Count) return false;
            else {
                List<Int64> matches = new List<Int64>();

                foreach(Label l in this)
                    if(compare.Any(s => s == l.id) && !matches.Contains(l.id)) matches.Add(l.id);

                if(matches.Count == this.Count) return true;
                else return false;
            }
        }

        /// <summary>
        /// Renders a set of labels to the current window
        /// </summary>
        /// <param name="g">drawing context to use</param>
        /// <param name="TargetBounds">Target adjusting boundaries</param>
        /// <returns>Size of actual drawing render</returns>
        public Size Render(Graphics g, Rectangle TargetBounds, Boolean Wrapping = false, Boolean Active = false) {
            // Without a context, a 1x1 bitmap supplies one, so sizes can still be measured and
            // returned.
            if(g == null) g = Graphics.FromImage(new Bitmap(1, 1));
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;

            if(Count > 0) {
                // Overflow label whose title is rewritten on each pass to "+N", where N counts the
                // labels not yet drawn, including the current one.
                Label trailing = new Label();
                trailing.TaskLabelColor = TaskLabelColor.More;

                // The origin moves to the corner of the bounds, so adjust stays relative to it;
                // the saved transform is restored before returning.
                System.Drawing.Drawing2D.Matrix m = g.Transform;
                g.TranslateTransform(TargetBounds.X, TargetBounds.Y);

                Int32 drawnCount = 0;
                Point adjust = new Point(0, 0);
                Int32 lastHeight = 0;
                foreach(Label l in this) {
                    Boolean isLast = (drawnCount == Count - 1);

                    trailing.Title = "+" + (Count - drawnCount).ToString();

                    Size lfs = l.LabelFullSize;
                    Size tfs = trailing.LabelFullSize;

                    if(Wrapping) {
                        // A label that would cross the right edge starts a new row below the
                        // tallest label of the current row; one wider than the whole width is
                        // still drawn at X 0.
                        if(adjust.X + lfs.Width > TargetBounds.Width) {
                            adjust.X = 0;
                            adjust.Y += lastHeight + pxLabelPadding;
                            lastHeight = 0;
                        }
                    }
                    else {
                        // Room for "+N" is reserved unless this is the last label. With width 100,
                        // three 40-wide labels and a 20-wide "+N": the first fits (0+40+20), and X
                        // becomes 44; the second needs 104, so "+2" is drawn at 44, X becomes 64
                        // and the loop ends.
                        if(adjust.X + lfs.Width + (!isLast ? tfs.Width : 0) > TargetBounds.Width) {
                            trailing.Draw(g, adjust, Active);
                            lastHeight = Math.Max(lastHeight, lfs.Height);
                            adjust.X += tfs.Width;
                            break;
                        }
                    }

                    lastHeight = Math.Max(lastHeight, lfs.Height);
                    l.Draw(g, adjust, Active);
                    // Padding follows every label but the last, so the returned width has no
                    // trailing gap.
                    adjust.X += (l.LabelFullSize.Width + (!isLast ? pxLabelPadding : 0));

                    drawnCount++;
                }

                g.Transform = m;

                // Wrapped output reports the full target width, otherwise the width used; the
                // height is the top of the last row plus its tallest label.
                return new Size(Wrapping ? TargetBounds.Width : adjust.X, adjust.Y + lastHeight);
            }
            else {
                String str_labelIt = "Label It";
                Size sz_labelIt = g.MeasureString(str_labelIt, fonLabelIt).ToSize();
                sz_labelIt.Height -= fonLabelIt.Height / 10;
                g.DrawString(str_labelIt, fonLabelIt, bLabelIt, new Point(TargetBounds.Left, TargetBounds.Top));
                g.DrawImage(Active ? Resources.label_add_active :
                    Resources.label_add_inactive,
                        new Rectangle(TargetBounds.Left + sz_labelIt.Width + 6, TargetBounds.Top + (sz_labelIt.Height - Resources.label_add_inactive.Height) / 2, Resources.label_add_inactive.Width, Resources.label_add_inactive.Height),
                        new Rectangle(0, 0, Resources.label_add_inactive.Width, Resources.label_add_inactive.Height), GraphicsUnit.Pixel);
                // The size covers the text, the 6-pixel gap and the icon width, at the text's
                // height.
                return sz_labelIt + new Size(6 + Resources.label_add_inactive.Width, 0);
            }
        }
    }
}
