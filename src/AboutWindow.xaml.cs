/*
 * Shows the about dialog. On load it fills the text box with the "License" string from this window
 * type's resources and starts a one-second DispatcherTimer that cycles label1 through six colors.
 * Clicking the image reveals that label, two buttons open project pages, and another button closes
 * the window. The color counter is the only state shared between the load handler and the tick
 * handler.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Diagnostics;
using System.Resources;

namespace Zapusk
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        /// <summary>
        /// Index of the current label color; it is 0 only before the first tick and afterwards
        /// stays in the range 1 to 6.
        /// </summary>
        int color = 0;
        public AboutWindow()
        {
            InitializeComponent();
        }

        private void image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only makes the label visible; the color cycle runs whether or not it is shown.
            label1.Visibility = Visibility.Visible;
        }

        private void SourceCodesButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://code.example/zapusk");
        }

        private void OtherVersionsButton_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://code.example/zapusk/releases");
        }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //Load LIcense
            System.ComponentModel.ComponentResourceManager res = new System.ComponentModel.ComponentResourceManager(typeof(AboutWindow));
            textBox.Text = res.GetString("License");

            //Color change
            DispatcherTimer timer1 = new DispatcherTimer();
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Interval = new TimeSpan(0, 0, 1);
            timer1.Start();
            // The timer is stopped when the window closes, so it no longer holds the window.
            Closed += delegate { timer1.Stop(); };
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Wraps after 6 back to 1, so ticks go 1, 2, ... 6, 1, 2 and each color lasts one
            // second; the first tick moves from 0 to 1.
            color++;
            if (color > 6)
            {
                color = 1;
            }

            switch (color)
            {
                case 1:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(254, 88, 90));
                    break;
                case 2:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(255, 125, 67));
                    break;
                case 3:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(242, 229, 118));
                    break;
                case 4:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(110, 207, 91));
                    break;
                case 5:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(57, 171, 238));
                    break;
                case 6:
                    label1.Foreground = new SolidColorBrush(Color.FromRgb(117, 69, 155));
                    break;
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
