/*
 * Reads the screen's DPI through GDI and resizes control fonts against the 96-DPI baseline. Each
 * DPI query opens a display device context, reads one capability and then deletes that context.
 * CorrectDisplaySettings flattens the control tree, snapshots every font, and sets the home
 * control's font one point smaller. It then gives each listed control its old font size times
 * 96/DPIx, never under 7 points. DPIx and DPIy hold the latest readings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ALADIN.DisplayCorrect
{
    public class DisplayCorrection
    {
        [DllImport("Gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        [DllImport("Gdi32.dll", EntryPoint = "CreateDC")]
        private static extern IntPtr CreateDC(string lpszDriver, string lpszDeviceName, string lpszOutput, IntPtr devMode);

        [DllImport("Gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDC(IntPtr hDC);

        // The enumerated type for retrieving specific device caps:
        private static int LOGPIXELSX = 88;
        private static int LOGPIXELSY = 90;

        private int DPIx;
        private int DPIy;

        //Access via DPIX():
        private static int DPIX()
        {
            return DPI(LOGPIXELSX);
        }

        //Access via DPIY():
        private static int DPIY()
        {
            return DPI(LOGPIXELSY);
        }

        //The core function for DPIX() and DPIY():
        private static int DPI(int logPixelOrientation)
        {
            // The "DISPLAY" driver with no device name gives a device context for the whole
            // screen.
            IntPtr hDc = CreateDC("DISPLAY", null, null, IntPtr.Zero);
            try
            {
                return GetDeviceCaps(hDc, logPixelOrientation);
            }
            finally
            {
                // CreateDC returns zero on failure, so only a real handle is deleted.
                if (hDc != IntPtr.Zero)
                    DeleteDC(hDc);
            }
        }

        public int CheckDisplaySettings()
        {
            DPIx = DPIX();
            DPIy = DPIY();
            // Only the horizontal DPI is returned, e.g. 96 at 100% scaling and 144 at 150%.
            return DPIx;
        }

        public void CorrectDisplaySettings(Control.ControlCollection Controls, Control Home)
        {
            DPIx = DPIX();
            DPIy = DPIY();

            List<Control> AllControls = AllControlsOnAForm(Controls);
            // Each control's font as it was before any change, so a font inherited from a rescaled
            // parent is not scaled twice.
            List<Font> fonts = AllControls.ConvertAll(c => c.Font);
            // The size is truncated after subtracting, so a 9.75-point font becomes 8.
            Home.Font = new Font(Home.Font.FontFamily, (int)(Home.Font.Size - 1), Home.Font.Style);
            for (int i = 0; i<AllControls.Count; i++)
            {
                Control current = AllControls[i];
                // A failure on one control is swallowed, so the remaining controls are still
                // resized.
                try
                {
                    // At 144 DPI a 12-point font becomes 12*96/144 = 8 points, while a 9-point
                    // font would give 6 and is raised to 7.
                    if (fonts[i].Size * 96 / DPIx >= 7f)
                        current.Font = new Font(fonts[i].FontFamily, fonts[i].Size * 96 / DPIx, fonts[i].Style);
                    else
                        current.Font = new Font(fonts[i].FontFamily, 7f, fonts[i].Style);

                    current.BackgroundImageLayout = ImageLayout.Stretch;
                }
                catch { }
            }
        }

        /// <summary>
        /// Depth-first pre-order: each control is followed by all its descendants before its next
        /// sibling.
        /// </summary>
        public List<Control> AllControlsOnAForm(Control.ControlCollection Controls)
        {
            List<Control> myControls = new List<Control>();
            foreach (Control control in Controls)
            {
                myControls.Add(control);
                if (control.Controls.Count > 0)
                    EnumerateAllControlsInAContainerControl(control, myControls);
            }
            return myControls;
        }
        private void EnumerateAllControlsInAContainerControl(Control oContainer, List<Control> oCollection)
        {
            foreach (Control oControl in oContainer.Controls)
            {
                oCollection.Add(oControl);
                if (oControl.Controls.Count > 0)
                    EnumerateAllControlsInAContainerControl(oControl, oCollection);
            }
        }

    }
}
