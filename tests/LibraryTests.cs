/*
 * Exercises CustomLabel and DisplayCorrection through xUnit facts, each building its controls in
 * memory without showing a window. The expectations assume a 120 DPI display: CheckDisplaySettings
 * must report 120, fonts are expected to scale by 96/120, and results under 7 pt are expected to
 * be raised to 7 pt. One fact adds a control whose Font setter throws, to check that such a
 * control does not stop the other controls from being corrected.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using ALADIN.ALADINWinForms.ALADINLabel;
using ALADIN.DisplayCorrect;
using Xunit;

namespace ALADIN.Tests
{
    /// <summary>
    /// The library's jobs, run under a display of 120 DPI.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void CustomLabelPaintsItsTextWithClearType()
        {
            var label = new CustomLabel { Text = "ALADIN", ForeColor = Color.Black, BackColor = Color.White, Size = new Size(100, 30) };
            TextRenderingHint hint = TextRenderingHint.SystemDefault;
            // The handler records the rendering hint the label set on the Graphics, since that
            // hint can only be read during the paint call.
            label.Paint += (sender, e) => hint = e.Graphics.TextRenderingHint;
            var bitmap = new Bitmap(100, 30);
            label.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 30));

            // Counts pixels darker than half brightness; any dark pixel means black text was drawn
            // on the white background, while the bottom-right corner must still be background.
            int dark = 0;
            for (int x = 0; x < 100; x++)
                for (int y = 0; y < 30; y++)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                        dark++;
            Assert.False(label.AutoSize);
            Assert.Equal(TextRenderingHint.ClearTypeGridFit, hint);
            Assert.True(dark > 0);
            Assert.True(bitmap.GetPixel(99, 29).GetBrightness() > 0.5f);
        }

        [Fact]
        public void CheckDisplaySettingsReadsTheDisplaysDpi()
        {
            Assert.Equal(120, new DisplayCorrection().CheckDisplaySettings());
        }

        [Fact]
        public void CorrectDisplaySettingsRescalesFontsTo96Dpi()
        {
            var form = new Form { Font = new Font(FontFamily.GenericSansSerif, 8.25f) };
            var label = new Label { Font = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold) };
            var panel = new Panel { Font = new Font(FontFamily.GenericSansSerif, 12f) };
            var inner = new Label();
            panel.Controls.Add(inner);
            form.Controls.Add(label);
            form.Controls.Add(panel);

            new DisplayCorrection().CorrectDisplaySettings(form.Controls, form);

            // 12 pt at 120 DPI becomes 12 × 96 / 120 = 9.6 pt, and the bold style and serif family
            // must survive the rescale.
            Assert.Equal(9.6f, label.Font.Size, 3);
            Assert.True(label.Font.Bold);
            Assert.Equal(FontFamily.GenericSerif.Name, label.Font.Name);
            // inner has no font of its own, so it takes the panel's 12 pt ambient font and is
            // expected at 9.6 pt too.
            Assert.Equal(9.6f, inner.Font.Size, 3);
            // 8.25 × 0.8 = 6.6 pt, which is below the 7 pt floor, so the form ends at exactly 7
            // pt.
            Assert.Equal(7f, form.Font.Size);
            Assert.Equal(ImageLayout.Stretch, label.BackgroundImageLayout);
        }

        [Fact]
        public void AllControlsOnAFormListsParentsBeforeChildren()
        {
            var form = new Form();
            var panel = new Panel();
            var inner = new Panel();
            var leaf = new Label();
            var last = new Button();
            inner.Controls.Add(leaf);
            panel.Controls.Add(inner);
            form.Controls.Add(panel);
            form.Controls.Add(last);

            // The order is depth-first: each control comes before its children, and a sibling
            // comes only after the whole subtree of the sibling before it.
            Assert.Equal(new Control[] { panel, inner, leaf, last }, new DisplayCorrection().AllControlsOnAForm(form.Controls));
        }

        [Fact]
        public void CorrectDisplaySettingsSkipsARejectingControlAndHoldsTheFloor()
        {
            var form = new Form();
            var small = new Label { Font = new Font(FontFamily.GenericSansSerif, 8f) };
            form.Controls.Add(new RejectingControl());
            form.Controls.Add(small);

            new DisplayCorrection().CorrectDisplaySettings(form.Controls, form);

            // 8 × 0.8 = 6.4 pt is raised to 7; reaching this value also shows that the throwing
            // control, added first, did not abort the pass.
            Assert.Equal(7f, small.Font.Size);
        }

        private class RejectingControl : Control
        {
            /// <summary>
            /// Reading returns the base font, but any assignment throws, so a correction that sets
            /// each control's font meets an exception here.
            /// </summary>
            public override Font Font
            {
                get { return base.Font; }
                set { throw new InvalidOperationException(); }
            }
        }
    }
}
