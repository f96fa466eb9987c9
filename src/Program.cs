/*
 * Runs the login dialog first and starts FormMain only when the login closes with OK.
 * Define.FrmLogin is cleared before FormMain is built, and FormMain's title uses the
 * Define.LoginId that the login stored.
 */
using System;
using System.Windows.Forms;

namespace UnitedUI
{
    static class Program
    {
        /// <summary>
        /// 시작: FormLogin, then FormMain
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Define.FrmLogin = new FormLogin();
            DialogResult res = Define.FrmLogin.ShowDialog();
            Define.FrmLogin = null;
            if (res != DialogResult.OK) return;

            Define.FrmMain = new FormMain();
            Application.Run(Define.FrmMain);
        }
    }
}
