/*
 * Enables visual styles and then runs mainForm on the single-threaded apartment thread that the
 * attribute sets.
 */
using System;
using System.Windows.Forms;

namespace bmp2ascii {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.Run(new mainForm());
        }
    }
}
