/*
 * Scales integers and rectangles by one shared static factor, Scale, or by its reciprocal,
 * rounding every result up.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace CurlyNotes.Helpers
{
    public class ScalingHelper
    {
        /// <summary>
        /// Used by every public method below; the default of 1 leaves values unchanged.
        /// </summary>
        public static double Scale { get; set; } = 1;
        /// <summary>
        /// GDI index values for GetDeviceCaps: horizontal and vertical pixels per logical inch.
        /// </summary>
        public enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// Gets the device context of the whole screen from a Graphics for the null window handle
        /// and releases it before disposing the Graphics.
        /// </summary>
        public static void ReadDesktopDpi()
        {
            var graphics = Graphics.FromHwnd(IntPtr.Zero);
            var desktop = graphics.GetHdc();
            GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
            GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY); 
            graphics.ReleaseHdc(desktop);
            graphics.Dispose();
        }
        
        /// <summary>
        /// Rounds up with Math.Ceiling, so 10 at scale 1.25 gives 13 (12.5 up) and 7 at scale 1
        /// stays 7.
        /// </summary>
        private static int ScaleInt(int num, double scale)
        {
            return Convert.ToInt32(Math.Ceiling(num * scale));
        }
        
        /// <summary>
        /// Each of X, Y, Width and Height is rounded up on its own, so (1,1,1,1) at 1.5 becomes
        /// (2,2,2,2).
        /// </summary>
        private static Rectangle ScaleRectangle(Rectangle rectangle, double scale)
        {
            return new Rectangle(
                ScaleInt(rectangle.X, scale),
                ScaleInt(rectangle.Y, scale),
                ScaleInt(rectangle.Width, scale),
                ScaleInt(rectangle.Height, scale));
        }

        public static int ScaleInt(int num)
        {
            return ScaleInt(num, Scale);
        }

        /// <summary>
        /// Uses the factor 1 / Scale, so at Scale 1.25 the factor is 0.8 and 13 maps to 11 (10.4
        /// up), not back to 10; a Scale of 0 makes the factor infinite and Convert.ToInt32 throws.
        /// </summary>
        public static int InverseScaleInt(int num)
        {
            return ScaleInt(num, 1 / Scale);
        }
        
        public static Rectangle ScaleRectangle(Rectangle rectangle)
        {
            return ScaleRectangle(rectangle, Scale);
        }

        public static Rectangle InverseScaleRectangle(Rectangle rectangle)
        {
            return ScaleRectangle(rectangle, 1 / Scale);
        }
        
    }
}
