using System;
using System.Runtime.InteropServices;

namespace BellaTra.Services
{
    /// <summary>
    /// The desktop window manager's glass frame, where Windows offers it.
    /// </summary>
    public static class DwmApi
    {
        /// <summary>
        /// Widths of the frame extended into the client area; -1 covers the whole window.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct MARGINS
        {
            public int Left, Right, Top, Bottom;

            public MARGINS(int Left, int Right, int Top, int Bottom)
            {
                this.Left = Left;
                this.Right = Right;
                this.Top = Top;
                this.Bottom = Bottom;
            }
        }

        [DllImport("dwmapi.dll", EntryPoint = "DwmExtendFrameIntoClientArea")]
        private static extern int ExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS Margins);

        [DllImport("dwmapi.dll")]
        private static extern int DwmIsCompositionEnabled(out bool Enabled);

        /// <summary>
        /// Glass needs Windows Vista or later with composition on; anywhere else there is none.
        /// </summary>
        public static bool IsGlassSupported()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
                return false;

            bool Enabled;
            DwmIsCompositionEnabled(out Enabled);
            return Enabled;
        }

        public static void DwmExtendFrameIntoClientArea(IntPtr hWnd, MARGINS Margins)
        {
            ExtendFrameIntoClientArea(hWnd, ref Margins);
        }
    }
}
