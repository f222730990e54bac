/*
 * Shows a Launcher form first and stops if it produced no settings. Otherwise it runs a Game with
 * those settings. If the game's likewindow flag is set when it ends, an Ending form opens on a new
 * thread.
 */
using System;
using System.Windows.Forms;

namespace Damage {
    static class Program
    {
        public static void ThreadProc()
        {
            
            using (Ending win = new Ending())
            {
                Application.Run(win);

            }

        }



        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool likewindow = false;
            Application.EnableVisualStyles();
            LauncherSettings settings;

            

            using (Launcher launcher = new Launcher())
            {             
                Application.Run(launcher);

                // If the launcher leaves Settings null, Main returns here and no Game is ever
                // created.
                if (launcher.Settings == null)
                    return;

                settings = launcher.Settings;
             
            }
            using (Game game = new Game())
            {
                game.Settings = settings;
                game.Run();
                // The flag is copied out before the using block disposes the game.
                likewindow = game.likewindow;
            }
            
            if (likewindow)
            {
                // The Ending form runs its own message loop with Application.Run on this thread,
                // after the game has already been disposed.
                System.Threading.Thread SecondThread = new System.Threading.Thread(new System.Threading.ThreadStart(ThreadProc));
                SecondThread.Start();
            }
            
        }
    }
}
