/*
 * Dialog that collects a new name: both the OK button and the Enter key write the text to the
 * launcher window's newDescription, using "Empty" when the box is blank, and then set DialogResult
 * to true, which closes the dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zapusk
{
    /// <summary>
    /// Interaction logic for RenameWindow.xaml
    /// </summary>
    public partial class RenameWindow : Window
    {
        /// <summary>
        /// Must be set before the dialog is shown, since both handlers write through it.
        /// </summary>
        public LauncherWindow launcher;
        public RenameWindow()
        {
            InitializeComponent();
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            if (textBox1.Text != null && textBox1.Text != "")
            {
                launcher.newDescription = textBox1.Text;
            }
            else
            {
                launcher.newDescription = "Empty";
            }
            DialogResult = true;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (textBox1.Text != null && textBox1.Text != "")
                {
                    launcher.newDescription = textBox1.Text;
                }
                else
                {
                    launcher.newDescription = "Empty";
                }
                DialogResult = true;
            }
        }
    }
}
