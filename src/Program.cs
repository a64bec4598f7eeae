/*
 * Reads the ini settings and the device list into Common's shared state before the main form is
 * built, because its Load handler shows those values.
 */
using System;
using System.Windows.Forms;
using PURP_SupportSoft.Module;

namespace PURP_SupportSoft
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // LangResBase はフォームの表示前に設定する
            Common.g_SystemInfo.ReadIni();
            Common.g_SystemInfo.CreateList();
            Application.Run(new FrmMain());
        }
    }
}
