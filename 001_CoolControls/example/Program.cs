/*
 * Builds one demo window that puts every CoolControls control into a split panel and wires their
 * events to a status label, so each interaction shows as text. The controls are built first, and
 * the split, bar and status are added to the form last, before Application.Run shows it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoolControls;

namespace CoolControlsExample
{
    /// <summary>
    /// A window that shows each of the CoolControls at work.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form form = new Form { Text = "CoolControls Example", ClientSize = new Size(600, 480), BackColor = Color.FromArgb(236, 240, 247) };
            Label status = new Label { Dock = DockStyle.Bottom, Height = 24, Text = "Events show here" };

            // A split the user can drag; the left side holds most of the controls
            DoubleBufferedSplitPanel split = new DoubleBufferedSplitPanel { Dock = DockStyle.Fill, SplitterDistance = 430, BorderStyle = BorderStyle.FixedSingle };
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
            split.Panel1.Controls.Add(flow);

            CoolNotificationBar bar = new CoolNotificationBar { Dock = DockStyle.Top, Height = 28, BackColor = Color.FromArgb(255, 242, 180) };
            bar.Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, Text = "CoolNotificationBar: you have a new message" });

            // AutoSizeTextBox grows as lines are typed, pushing the rest down
            flow.Controls.Add(new AutoSizeTextBox { Multiline = true, Width = 380, Text = "AutoSizeTextBox: press Enter to add lines" });

            // CoolTextBox with a cue text and a clickable icon; Enter triggers the action
            Bitmap magnifier = new Bitmap(16, 16);
            // The icon is an 8x8 circle at (2,2) with a handle running down to (14,14).
            using (Graphics g = Graphics.FromImage(magnifier))
            {
                g.DrawEllipse(new Pen(Color.DimGray, 2), 2, 2, 8, 8);
                g.DrawLine(new Pen(Color.DimGray, 2), 9, 9, 14, 14);
            }
            // The field is the client area less the Padding: 380x40 less 6 per side gives 368x28,
            // so the icon sits at x 6+368-4-16 = 354 and y 6+(28-16)/2 = 12. The GlowDistance of 5
            // fits inside the Padding of 6, where the glow is drawn.
            CoolTextBox search = new CoolTextBox { Size = new Size(380, 40), Padding = new Padding(6), BackColor = Color.Transparent,
                FieldDescription = "Search for a task", Icon = magnifier, AllowActionTrigger = true, GlowDistance = 5 };
            // Enter raises this only because AllowActionTrigger is set, and the key press is then
            // suppressed, so no Enter reaches the text.
            search.ActionTriggered += (s, e) => status.Text = "ActionTriggered: " + search.Text;
            // Clearing Text raises TextChanged first, so the status line ends on the IconClick
            // message set after it.
            search.IconClick += (s, e) => { search.Text = ""; status.Text = "IconClick: cleared"; };
            search.TextChanged += (s, e) => status.Text = "TextChanged: " + search.Text;
            // This event carries the inner TextBox's KeyDown arguments, which is why KeyCode is
            // available.
            search.KeyPress += (s, e) => { if (e.KeyCode == Keys.Escape) search.Text = ""; };
            flow.Controls.Add(search);

            // CoolLabel puts this hint on the Graphics before the base Label paints.
            flow.Controls.Add(new CoolLabel { AutoSize = true, Text = "CoolLabel, anti-aliased", Font = new Font(FontFamily.GenericSansSerif, 14),
                TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias });

            CoolButton button = new CoolButton { Text = "CoolButton", Width = 120 };
            button.Click += (s, e) => status.Text = "CoolButton clicked";
            flow.Controls.Add(button);

            CoolCheckBox check = new CoolCheckBox { Text = "CoolCheckBox", AutoSize = true };
            check.CheckedChanged += (s, e) => status.Text = "CoolCheckBox: " + check.Checked;
            flow.Controls.Add(check);
            foreach (string name in new string[] { "CoolRadioButton A", "CoolRadioButton B" })
            {
                CoolRadioButton radio = new CoolRadioButton { Text = name, AutoSize = true };
                // Each pass has its own radio and name, so every handler reports its own button;
                // the Checked test keeps a change to unchecked from being reported.
                radio.CheckedChanged += (s, e) => { if (radio.Checked) status.Text = name + " chosen"; };
                flow.Controls.Add(radio);
            }

            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("First item", null, (s, e) => status.Text = "Menu: First item");
            menu.Items.Add("Second item", null, (s, e) => status.Text = "Menu: Second item");
            flow.Controls.Add(new CoolDropdownButton { Text = "CoolDropdownButton", Size = new Size(200, 29), ContextMenuStrip = menu });

            // The scrollbar on the right, with its value beside it
            CoolVScrollbar scroll = new CoolVScrollbar { Dock = DockStyle.Left, Width = 15, Maximum = 100, LargeChange = 10 };
            // This label is not docked; its Left of 24 keeps it clear of the 15-pixel scrollbar
            // docked at the left.
            Label value = new Label { Left = 24, Top = 8, AutoSize = true, Text = "Value: 0" };
            scroll.ValueChanged += (s, e) => value.Text = "Value: " + scroll.Value;
            split.Panel2.Controls.Add(value);
            split.Panel2.Controls.Add(scroll);

            // Docked controls added later take their edges first, so the split, added first, fills
            // the space the top bar and bottom status line leave.
            form.Controls.Add(split);
            form.Controls.Add(bar);
            form.Controls.Add(status);
            Application.Run(form);
        }
    }
}
