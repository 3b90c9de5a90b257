/*
 * Builds a form holding a CustomLabel and a panel with a button, prints the display's DPI, applies
 * DisplayCorrection to the form's controls and to the form itself, prints each resulting font
 * size, then runs the form. The correction runs before Application.Run, so the printed sizes are
 * the ones the window opens with.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ALADIN.ALADINWinForms.ALADINLabel;
using ALADIN.DisplayCorrect;

namespace ALADIN.Example
{
    /// <summary>
    /// A small form whose fonts are corrected for the display it runs on.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var form = new Form { Text = "ALADIN", Size = new Size(320, 200) };
            var label = new CustomLabel { Text = "CustomLabel", Font = new Font(FontFamily.GenericSansSerif, 14f), Bounds = new Rectangle(10, 10, 280, 40) };
            var panel = new Panel { Bounds = new Rectangle(10, 60, 280, 80), BorderStyle = BorderStyle.FixedSingle };
            panel.Controls.Add(new Button { Text = "Button", Font = new Font(FontFamily.GenericSerif, 12f, FontStyle.Bold), Bounds = new Rectangle(10, 10, 150, 40) });
            form.Controls.Add(label);
            form.Controls.Add(panel);

            var correction = new DisplayCorrection();
            Console.WriteLine("DPI: " + correction.CheckDisplaySettings());
            // Both the control collection and the form are passed, because the form's own font is
            // expected to be rescaled as well as those of the controls inside it.
            correction.CorrectDisplaySettings(form.Controls, form);
            foreach (Control control in correction.AllControlsOnAForm(form.Controls))
                Console.WriteLine(control.GetType().Name + ": " + control.Font.Size + " pt");
            Console.WriteLine("Form: " + form.Font.Size + " pt");
            Application.Run(form);
        }
    }
}
