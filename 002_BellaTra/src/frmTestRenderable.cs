/*
 * A test window that draws renderable model items into bitmaps and paints them. The constructor
 * builds two notes and a collapsed two-item activity list. Each Paint draws only the two notes,
 * stacked with a 10-pixel margin above and between them, at the client width minus 20. Load fills
 * TaskView with a separate note and activity list. Resize splits the client area into left and
 * right viewports for TaskList and TaskView and then repaints.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BellaTra.Model;
using BellaTra.Collections;
using BellaTra.Renderers;

namespace BellaTra
{
	public class frmTestRenderable : Form
	{
		IContainer components = null;

        BellaTra.Model.Note note;
        BellaTra.Model.Note note2;

        BellaTra.Collections.ActivityList activitylist;

        RenderableList TaskList = new RenderableList();
        RenderableList TaskView = new RenderableList();

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		public frmTestRenderable()
		{
			InitializeComponent();

            // Both setups run after InitializeComponent, so the notes exist before the first Paint
            // asks for them.
            UnitTest_RenderNote_Setup();
            UnitTest_RenderActivityList_Setup();
		}

		void InitializeComponent()
		{
			this.SuspendLayout();

			//
			//frmTestRenderable
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
			this.ClientSize = new System.Drawing.Size(631, 556);
			this.DoubleBuffered = true;
            this.ForeColor = Color.Black;
			this.Name = "frmTestRenderable";
			this.Text = "RenderableList Testing";

			this.Load += new System.EventHandler(this.frmTestRenderable_Load);
            this.Paint += new PaintEventHandler(frmTestRenderable_Paint);
            this.Resize += new System.EventHandler(this.frmTestRenderable_Resize);

			this.ResumeLayout(false);
		}

        void frmTestRenderable_Paint(object sender, PaintEventArgs e)
        {
            UnitTest_RenderNote(e.Graphics);
        }

        void UnitTest_RenderNote_Setup()
        {
            // The first note is long enough to test wrapping and carries a file name and link. The
            // second includes long unbroken runs of text.
            note = new BellaTra.Model.Note("This is a much longer test to see if wrapping still works and if the note will expand, etc, etc. I'm going to keep adding more and more text.");
            note.FileName = "test.pdf";
            note.FileURL = "http://downloads.example/test.pdf";
            note2 = new BellaTra.Model.Note("Lorem ipsum dolor sit amet. asdsdfsdafojasdflkasj;lfkasjfdkjflkdsfajdhfs dfasd Fasd afS DfSD fadFas dFAs ldf asldFK asDFlkas LFKS FKla fkas ksLDf kafa sDFasdfn adsFHADSfhasdf ahsF aSDFH adsIFhasihfasd.");
        }

        void UnitTest_RenderNote(Graphics g)
        {
            // Only the width is fixed. The height passed is 0, and the drawn height is read back
            // from bmp.Height to place the second note.
            Bitmap bmp = note.DrawListItem(new Size(this.ClientRectangle.Width - 20, 0));
            Bitmap bmp2 = note2.DrawListItem(new Size(this.ClientRectangle.Width - 20, 0));

            g.DrawImage(bmp, 10, 10);
            // The second note starts at bmp.Height + 20. For example, a 60-pixel first bitmap
            // drawn at y=10 ends at 70, so the second one starts at 80, leaving a 10-pixel gap.
            g.DrawImage(bmp2, 10, bmp.Height + 20);
            // New bitmaps are made on every paint, so each pair is disposed once it has been
            // drawn.
            bmp.Dispose();
            bmp2.Dispose();
        }

        void UnitTest_RenderActivityList_Setup()
        {
            activitylist = new ActivityList();

            BellaTra.Model.Activity act = new BellaTra.Model.Activity("This is a test");
            activitylist.Add(act);

            act = new BellaTra.Model.Activity("This is another test");
            activitylist.Add(act);

            // Collapsed is set after both items are added.
            activitylist.Collapsed = true;

        }

        void UnitTest_RenderActivityList(Graphics g)
        {
            Bitmap bmp = activitylist.DrawListItem(new Size(this.ClientRectangle.Width - 20, 0));

            // A null bitmap is reported to the console instead of being drawn.
            if (bmp != null)
            {
                g.DrawImage(bmp, 10, 10);
            }
            else
            {
                Console.WriteLine("frmTestRenderable: null activitylist bitmap");
            }
        }

        void UnitTest_RenderGenericList(Graphics g)
        {
        }

        void frmTestRenderable_Load(object sender, EventArgs e)
        {
            // These locals hide the fields of the same name.
            BellaTra.Model.Note note = new BellaTra.Model.Note("Test Note");
            BellaTra.Collections.ActivityList activities = new ActivityList();
            BellaTra.Model.Activity act = new BellaTra.Model.Activity();
            act.Type = 1;
            act.Message = "Sam.T created this task.";
            activities.Add(act);

            TaskView.Add(note);
            TaskView.Add(activities);

        }

        void frmTestRenderable_Resize(object sender, EventArgs e)
        {
            // Integer division splits the width. For example, a 631-pixel width gives two
            // 315-pixel halves, with the right one starting at x=315, so the last pixel column is
            // left out.
            TaskList.Viewport = new Rectangle(
                0,
                0,
                ClientRectangle.Width / 2,
                ClientRectangle.Height);

            TaskView.Viewport = new Rectangle(
                ClientRectangle.Width / 2,
                0,
                ClientRectangle.Width / 2,
                ClientRectangle.Height
                );
            // Passing false repaints the form without invalidating child controls.
            this.Invalidate(false);
        }
	}
}
