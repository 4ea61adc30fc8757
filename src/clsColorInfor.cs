using System.Drawing;

namespace LDProgrammer
{
    /// <summary>
    /// ラダー表示の色。Selected cells draw white on a light blue background.
    /// </summary>
    static class clsColorInfor
    {
        public static Color Background = Color.White;
        public static Color Background_active = Color.DeepSkyBlue;
        public static Color Background_line = Color.WhiteSmoke;
        public static Color LineComment = Color.DarkGreen;

        public static Brush Device = Brushes.Black;
        public static Brush DeviceClick = Brushes.White;
        public static Brush Comment = Brushes.DarkGreen;
    }
}
