/*
 * Holds application-wide state and the shutdown countdown. Startup loads saved elements into a
 * fixed array of 1024 slots, warns on header or version errors, and opens the launcher window
 * regardless. The countdown is driven by static fields that LauncherWindow must fill (progress
 * bar, minutes, reboot flag, window) before calling StartTimer, because each tick reads them.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics;

namespace Zapusk
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        // Elements of the program
        public static Launcher.Element[] elements = new Launcher.Element[1024];

        // For Timer
        static DispatcherTimer timer = new DispatcherTimer();
        public static ProgressBar timerProgressBar;
        public static int timerMinutes;
        public static bool timerIsReboot;
        public static LauncherWindow _launcherWindow;

        // Startup App
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //Load Elements in the Program
            int result = Launcher.LoadElements(elements);
            // The main window opens in every case.
            if (result != Launcher.ERROR_HEADER)
            {
                if (result == Launcher.ERROR_VERSION)
                {
                    MessageBox.Show("Error: Datafile Version", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                MessageBox.Show("Error: Datafile Header", "Error", MessageBoxButton.OK, MessageBoxImage.Warning);
            }

            //Show Main Window
            var window = new LauncherWindow();
            window.Show();
        }
        // Close App
        public static void ExitApplication()
        {
            Current.Shutdown();
        }
        
        // Show About Window
        public static void ShowAboutWindow()
        {
            var window = new AboutWindow();
            window.ShowDialog();
        }
        
        // Show Main Window
        public static void ShowMainWindow()
        {
            var window = new LauncherWindow();
            window.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            ExitApplication();
        }

        // Timer

        public static void StartTimer()
        {
            // Removing before adding keeps exactly one handler attached even when StartTimer is
            // called again after a stop, so ticks are not counted twice.
            timer.Tick -= new EventHandler(timer1_Tick);
            timer.Tick += new EventHandler(timer1_Tick);
            timer.Interval = new TimeSpan(0, 0, 1);

            timer.Start();
        }

        private static void timer1_Tick(object sender, EventArgs e)
        {
            // One step per second: for 2 minutes Maximum is 120, so after 120 ticks Value equals
            // Maximum and the next tick stops the timer and runs shutdown; with 0 minutes this
            // happens on the first tick.
            timerProgressBar.Maximum = timerMinutes * 60;
            if (timerProgressBar.Value != timerProgressBar.Maximum)
            {
                timerProgressBar.Value = timerProgressBar.Value + 1;
                // Taskbar progress is the fraction done rounded to two places, e.g. 30 of 120
                // gives 0.25.
                _launcherWindow.TaskbarItemInfo.ProgressValue = Math.Round(timerProgressBar.Value / timerProgressBar.Maximum, 2);
            }
            else
            {
                StopTimer();
                // /s powers off and /r restarts, both with a zero-second delay.
                if (!timerIsReboot)
                {
                    System.Diagnostics.Process.Start("shutdown.exe", "/s /t 0");
                }
                else
                {
                    System.Diagnostics.Process.Start("shutdown.exe", "/r /t 0");
                }
            }
        }

        public static void StopTimer()
        {
            timer.Stop();
        }
    }
}
