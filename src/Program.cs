using System;
using System.Windows.Forms;

namespace LDProgrammer
{
    static class Program
    {
        /// <summary>
        /// メイン画面。Set before any editor exists; the editor and undo reach the main window
        /// through it.
        /// </summary>
        public static frmMain App;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // コマンドテーブルの初期化 (once only: a second call throws)
            clsItemList.clsItem_Init();
            App = new frmMain();
            Application.Run(App);
        }
    }
}
