using System.Drawing;
using System.Windows.Forms;

namespace BellaTra
{
    /// <summary>
    /// Test form that draws sample labels the way the task list does, plain and active, in both
    /// label colour styles.
    /// </summary>
    public class frmTestRenderLabels : Form
    {
        Model.Label[] Labels = new Model.Label[] {
            new Model.Label("Work", Color.FromArgb(75, 100, 218)),
            new Model.Label("Home", Color.FromArgb(140, 47, 47)),
            new Model.Label("A much longer label title", Color.FromArgb(60, 140, 60)),
            new Model.Label("More", Color.Gray) { TaskLabelColor = Model.TaskLabelColor.More },
        };

        public frmTestRenderLabels()
        {
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 200);
            this.DoubleBuffered = true;
            this.Name = "frmTestRenderLabels";
            this.Text = "Label Rendering Testing";
            this.Paint += new PaintEventHandler(frmTestRenderLabels_Paint);
        }

        void frmTestRenderLabels_Paint(object sender, PaintEventArgs e)
        {
            // One row per label: plain on the left, active (as when hovered) on the right.
            int top = 10;
            foreach (Model.Label label in Labels)
            {
                Size size = label.Draw(e.Graphics, new Point(10, top));
                label.Draw(e.Graphics, new Point(20 + size.Width, top), true);
                top += size.Height + 10;
            }
        }
    }
}
