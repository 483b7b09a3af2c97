/*
 * Static helpers for the add-in: reaching the running add-in module, checking for installer
 * updates, finding a window's top-level ancestor, and placing a control relative to the XLDESK
 * child of Excel's main window.
 */
using System;

namespace ObroVik.AddIns.xlSwop
{
    class swpUtils
    {
        [System.Runtime.InteropServices.DllImport("user32", SetLastError = true)]
        public static extern IntPtr GetParent(IntPtr hwnd);

        public static ObroVik.MSO.ADXAddinModule AddIn
        {
            // Each call reads the module's CurrentInstance instead of caching it.
            get { return ObroVik.MSO.ADXAddinModule.CurrentInstance; }
        }
        /// <summary>
        /// Asks the user before installing an update, and only when the add-in reports that it is
        /// network-deployed and updatable.
        /// </summary>
        public static void CheckUpdate()
        {
            bool bNetworkDeployed = AddIn.IsMSINetworkDeployed();
            bool bUpdatable = AddIn.IsMSIUpdatable();

            System.Diagnostics.Trace.WriteLine("ADX IsMSINetworkDeployed: " + bNetworkDeployed);
            System.Diagnostics.Trace.WriteLine("ADX IsMSIUpdatable: " + bUpdatable);

            if (bNetworkDeployed && bUpdatable)
            {
                string updateUrl = AddIn.CheckForMSIUpdates();
                System.Diagnostics.Trace.WriteLine("ADX updateUrl: " + updateUrl);

                // Short-circuit evaluation means the user is asked only when an update URL came
                // back.
                if (!String.IsNullOrEmpty(updateUrl) &&
                    Common.Messages.ShowQuestion("A new version of the collection was detected. " + Environment.NewLine + "Would you like to install the update?",
                    AddIn.AddinName) == System.Windows.Forms.DialogResult.Yes)
                {
                    string iePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer\\iexplore.exe");
                    // Quotes inside the URL become %22, so the URL stays one quoted argument on
                    // the command line.
                    AddIn.CreateProcess("\"" + iePath + "\" \"" + updateUrl.Replace("\"", "%22") + "\"");
                }
            }
        }
        /// <summary>
        /// Launches any update URL it finds, with no deployment checks and no prompt.
        /// </summary>
        public static void CheckUpdate2()
        {
            string updateUrl = AddIn.CheckForMSIUpdates();
            if (!string.IsNullOrEmpty(updateUrl))
            {
                AddIn.LaunchMSIUpdates(updateUrl);
            }
        }

        /// <summary>
        /// Walks up the parent chain and returns the last handle before GetParent gives zero; a
        /// window without a parent is returned as is.
        /// </summary>
        public static IntPtr GetMainHandle(IntPtr child)
        {
            IntPtr par = child;
            IntPtr parPar = IntPtr.Zero;
            do
            {
                parPar = par;
                par = GetParent(parPar);
            }
            while (par.ToInt32() > 0);

            return parPar;
        }

        /// <summary>
        /// Вычисляет позицию формы на экране
        /// </summary>
        /// <param name="Ctrl">ссылка на контрол, для которого определяется положение</param>
        /// <param name="R">ссылка на структуру Rect</param>
        internal static void CalcPosition(System.Windows.Forms.Control Ctrl, ref Common.Windows.WinAPI.RECT R)
        {
            // Only Left and Right are reset; if XLDESK is not found, Top and Bottom keep the
            // caller's values.
            R.Left = 0;
            R.Right = 0;
            System.Drawing.PointF lastDpi = new System.Drawing.PointF(1, 1);
            IntPtr hWndExcelAppMain = IntPtr.Zero;

            hWndExcelAppMain = Common.Windows.WinAPI.FindWindowEx(Common.XL.adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (hWndExcelAppMain != IntPtr.Zero)
            {
                //выясняем координаты родительского окна
                Common.Windows.WinAPI.GetWindowRect(hWndExcelAppMain, out R);
            }

            //получаем множитель для пересчета координат
            System.Drawing.Graphics gf = Ctrl.CreateGraphics();
            try
            {
                // Pixels per point: at 96 DPI the factor is 96/72, about 1.333.
                lastDpi.X = gf.DpiX / 72;
                lastDpi.Y = gf.DpiY / 72;
            }
            finally
            {
                gf.Dispose();
            }

            Common.Windows.WinAPI.RECT RectaddIn = new Common.Windows.WinAPI.RECT();
            Common.Windows.WinAPI.GetWindowRect(Ctrl.Handle, out RectaddIn);

            // Left is the control's offset from the workbook area in points. For example, a
            // control at x 500 with the area at x 100 gives 400/1.333, which truncates to 300. Top
            // uses the control's bottom edge plus 5 pixels, so a result placed there sits just
            // below the control.
            R.Left = (int)Math.Truncate((RectaddIn.Left - R.Left) / lastDpi.X);
            R.Top = (int)Math.Truncate((RectaddIn.Bottom - R.Top + 5) / lastDpi.Y);
        }
    }
}
