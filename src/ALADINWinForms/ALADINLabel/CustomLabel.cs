/*
 * Label that draws its text with ClearType grid-fit rendering and keeps a fixed, caller-set size.
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace ALADIN.ALADINWinForms.ALADINLabel
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            AutoSize = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            }
            finally
            {
                // Painting still happens even if setting the hint throws.
                base.OnPaint(e);
            }
        }

    }
}
