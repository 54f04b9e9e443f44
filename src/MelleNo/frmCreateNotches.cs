/*
 * Draws a rhino's ear-notch diagram once, in the constructor, into a 400×300 bitmap and shows it
 * in a picture box of the same size. Save writes that same bitmap as a JPEG under the rhino's
 * name, then asks the owning frmRhino to reload its image and closes. Cancel closes without
 * writing anything.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Draws a rhino's ear-notch pattern for its notch number and, on Save, stores it as
    /// rhinoimages\name.jpg beside the exe, the rhino's identification image.
    /// </summary>
    public class frmCreateNotches : Form
    {
        private string rhinoname;
        private frmRhino parent;
        private Bitmap notches;
        private PictureBox pbNotches;
        private Button btnSave;
        private Button btnCancel;

        public frmCreateNotches(string name, short notchnumber, frmRhino parentform, string species)
        {
            rhinoname = name;
            parent = parentform;
            // The bitmap is kept in a field because Save writes this exact instance.
            notches = drawnotches(name + " (" + species + ") - notch number " + notchnumber, notchnumber);

            pbNotches = new PictureBox { Image = notches, Location = new System.Drawing.Point(10, 10), Size = notches.Size };
            btnSave = new Button { Text = "Save", Location = new System.Drawing.Point(10, notches.Height + 20), Size = new Size(90, 27) };
            btnCancel = new Button { Text = "Cancel", Location = new System.Drawing.Point(110, notches.Height + 20), Size = new Size(90, 27) };
            btnSave.Click += btnSave_Click;
            btnCancel.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { pbNotches, btnSave, btnCancel });
            // With the fixed 400×300 bitmap, the buttons sit at y 320 and the client area is
            // 420×357, which allows 10-pixel margins, a 10-pixel gap and 27-pixel buttons.
            ClientSize = new Size(notches.Width + 20, notches.Height + 57);
            Text = "Ear notches of " + name;
        }

        /// <summary>
        /// The two ears, laid out as in the notch search, with a V cut at each notch the number holds. The
        /// number splits into 200, 100, 40, 20, 10, 4, 2 and 1 as in frmSearchNotches.notchstring;
        /// the left ear carries 20, 200, 10 and 40, the right ear 4, 2, 100 and 1.
        /// </summary>
        private static Bitmap drawnotches(string title, int notchnumber)
        {
            // These are parallel arrays: entry i gives a value, its ear centre and its angle on
            // the edge. The values run from largest to smallest, so the subtraction below takes
            // each one at most once. For example, 243 loses 200, 40, 2 and 1, which cuts those
            // four notches.
            int[] values = { 200, 100, 40, 20, 10, 4, 2, 1 };
            // Centre of the ear (x) and the angle on its edge (degrees, clockwise from the right).
            int[] centre = { 110, 290, 110, 110, 110, 290, 290, 290 };
            int[] angle = { 180, 0, 320, 220, 90, 220, 320, 90 };
            Bitmap image = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 10f))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.White);
                g.DrawString(title, font, Brushes.Black, 10, 8);
                foreach (int x in new[] { 110, 290 })
                {
                    // Each ear is an ellipse centred at (x, 160) with half-axes 55 and 90, the
                    // same numbers the edge points below use.
                    g.FillEllipse(Brushes.Gray, x - 55, 70, 110, 180);
                    g.DrawEllipse(Pens.Black, x - 55, 70, 110, 180);
                }
                for (int i = 0; i < values.Length; i++)
                {
                    double a = angle[i] * Math.PI / 180;
                    // This is the point on the ear's outline at that angle. Screen y grows
                    // downward, so angles run clockwise; for example, 180 on the left ear gives
                    // (55, 160).
                    PointF edge = new PointF(centre[i] + 55 * (float)Math.Cos(a), 160 + 90 * (float)Math.Sin(a));
                    PointF inward = new PointF(-(float)Math.Cos(a), -(float)Math.Sin(a));
                    if (notchnumber >= values[i])
                    {
                        notchnumber -= values[i];
                        // The V's mouth is 28 pixels wide and set 4 pixels outside the edge, so it
                        // cuts through the outline, and its tip reaches 24 pixels in.
                        PointF[] cut =
                        {
                            new PointF(edge.X + inward.Y * 14 - inward.X * 4, edge.Y - inward.X * 14 - inward.Y * 4),
                            new PointF(edge.X - inward.Y * 14 - inward.X * 4, edge.Y + inward.X * 14 - inward.Y * 4),
                            new PointF(edge.X + inward.X * 24, edge.Y + inward.Y * 24)
                        };
                        g.FillPolygon(Brushes.White, cut);
                        // Only the two sides are stroked, so the white fill leaves the outline
                        // open at the notch.
                        g.DrawLines(Pens.Black, new[] { cut[0], cut[2], cut[1] });
                    }
                    // Every value is labelled, notched or not, 22 pixels outside the edge.
                    g.DrawString(values[i].ToString(), font, Brushes.DarkRed, edge.X - inward.X * 22 - 10, edge.Y - inward.Y * 22 - 8);
                }
            }
            return image;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "rhinoimages");
            Directory.CreateDirectory(folder);
            notches.Save(Path.Combine(folder, rhinoname + ".jpg"), ImageFormat.Jpeg);
            // This runs only after the file is written, so the parent can pick up the new image.
            parent.setupimage();
            Close();
        }
    }
}
