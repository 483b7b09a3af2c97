using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlPictureToCells
{
    internal static class Utils
    {
        /// <summary>Runs the action on this thread after delay milliseconds.</summary>
        public static void PostCallback(Action action, int delay)
        {
            Timer timer = new Timer { Interval = Math.Max(1, delay) };
            timer.Tick += (s, e) => { timer.Stop(); timer.Dispose(); action(); };
            timer.Start();
        }

        /// <summary>The picture's size in pixels; false when the file is no picture that can be read.</summary>
        public static bool TryGetImageSize(string fileName, ref SizeF size)
        {
            try
            {
                using (Image image = Image.FromFile(fileName))
                    size = new SizeF(image.Width, image.Height);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
