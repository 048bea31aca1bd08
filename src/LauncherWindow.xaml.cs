/*
 * Main window that lists the launcher elements and offers a shutdown countdown. Every change to
 * the list (load, add, rename, remove) goes through a Launcher method that receives App.elements,
 * the list box, two freshly built context menus (one with a "Run as administrator" item, one
 * without) and the double-click handler. Menu and double-click handlers read the selected
 * ListBoxItem: its ToolTip holds the file path to open, and its position in the list is used as
 * the index into App.elements. The countdown handlers hand this window's controls to App's static
 * timer fields.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Zapusk
{
    /// <summary>
    /// Interaction logic for LauncherWindow.xaml
    /// </summary>
    public partial class LauncherWindow : Window
    {
        /// <summary>
        /// Set by RenameWindow before its dialog closes and read here once the dialog returns true.
        /// </summary>
        public String newDescription;

        public LauncherWindow()
        {
            InitializeComponent();
        }

        private void launcherWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Launcher.AllToListBox(App.elements, listBox, ListBoxItemContextMenu(false), ListBoxItemContextMenu(true), Run_MouseDoubleClick);
        }

        private void AddFile(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            AddFileDialog();
        }


        private void AddFileDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "All files (*.*)|*.*"; // Filter files by extension
            openFileDialog.Title = "Add file";
            if (openFileDialog.ShowDialog() == true)
            {
                // Nothing is added when the dialog is cancelled.
                Launcher.AddNewElement(App.elements, openFileDialog.FileName, listBox, ListBoxItemContextMenu(false), ListBoxItemContextMenu(true), Run_MouseDoubleClick);
            }
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            AddFileDialog();
        }


        //Contex by ListItemMenu
        //https://msdn.microsoft.com/en-us/library/system.windows.controls.contextmenu(v=vs.110).aspx

        private void Run_MenuItemClick(object sender, RoutedEventArgs e)
        {
            // The ToolTip string is taken as the path and opened without elevation; the
            // administrator handler differs only in the flag.
            Launcher.OpenFile((listBox.SelectedItem as ListBoxItem).ToolTip.ToString(), false);
        }

        private void RunAsAdmin_MenuItemClick(object sender, RoutedEventArgs e)
        {
            Launcher.OpenFile((listBox.SelectedItem as ListBoxItem).ToolTip.ToString(), true);
        }

        private void Rename_MenuItemClick(object sender, RoutedEventArgs e)
        {
            RenameWindow renameWindow = new RenameWindow();
            renameWindow.launcher = this;
            // The current name is read from the second child of the item's Grid, the TextBlock
            // that shows it.
            renameWindow.textBox.Text = (((listBox.SelectedItem as ListBoxItem).Content as Grid).Children[1] as TextBlock).Text;
            // RenameWindow sets DialogResult to true only on OK or Enter; the title-bar button
            // leaves the name and the list as they were.
            if (renameWindow.ShowDialog() == true)
            {
                // The selected index is used directly as the array slot, so the list order has to
                // match the App.elements order.
                App.elements[listBox.SelectedIndex].Description = newDescription;
                Launcher.Reload(App.elements, listBox, ListBoxItemContextMenu(false), ListBoxItemContextMenu(true), Run_MouseDoubleClick);
            }
        }

        private void Remove_MenuItemClick(object sender, RoutedEventArgs e)
        {
            // The path is cleared in the array before RemoveElement receives the same index.
            App.elements[listBox.SelectedIndex].Path = null;
            Launcher.RemoveElement(listBox.SelectedIndex, App.elements, listBox, ListBoxItemContextMenu(false), ListBoxItemContextMenu(true), Run_MouseDoubleClick);
        }

        /// <summary>
        /// Builds a new menu on each call, with items acting on whatever is selected when clicked;
        /// the item order is Open, the optional administrator item, a separator that needs the
        /// "MenuSeparator" style resource, Rename, Remove.
        /// </summary>
        private ContextMenu ListBoxItemContextMenu(bool IsApplication)
        {
            ContextMenu contextMenu = new ContextMenu();

            MenuItem menuItem1 = new MenuItem();
            menuItem1.Header = "Open";
            menuItem1.Click += new RoutedEventHandler(Run_MenuItemClick);

            MenuItem menuItem2 = new MenuItem();
            menuItem2.Header = "Run as administrator";
            menuItem2.Click += new RoutedEventHandler(RunAsAdmin_MenuItemClick);

            MenuItem menuItem3 = new MenuItem();
            menuItem3.Header = "Rename";
            menuItem3.Click += new RoutedEventHandler(Rename_MenuItemClick);

            MenuItem menuItem4 = new MenuItem();
            menuItem4.Header = "Remove";
            menuItem4.Click += new RoutedEventHandler(Remove_MenuItemClick);

            Separator separator = new Separator();
            separator.Style = (Style)FindResource("MenuSeparator");

            contextMenu.Items.Add(menuItem1);
            if (IsApplication) { contextMenu.Items.Add(menuItem2); }
            contextMenu.Items.Add(separator);
            contextMenu.Items.Add(menuItem3);
            contextMenu.Items.Add(menuItem4);

            return contextMenu;
        }

        private void Run_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Launcher.OpenFile((listBox.SelectedItem as ListBoxItem).ToolTip.ToString(), false);
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            //Start DispetcherTimer to turn off PC
            // Text that is not a whole number starts nothing and leaves the controls as they are.
            int minutes;
            if (!Int32.TryParse(textBox.Text, out minutes)) { return; }
            // The inputs and the start button are locked for the run so the minutes and mode
            // cannot change under the running timer; only the stop button stays usable.
            textBox.IsEnabled = false;
            button1.IsEnabled = false;
            button2.IsEnabled = true;
            comboBox.IsEnabled = false;

            App.timerProgressBar = progressBar;
            App.timerMinutes = minutes;
            App._launcherWindow = this;
            // Index 0 selects power off; any other index selects restart.
            if (comboBox.SelectedIndex == 0)
            {
                App.timerIsReboot = false;
            }
            else
            {
                App.timerIsReboot = true;
            }
            App.StartTimer();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            //Stop DispetcherTimer
            App.StopTimer();
            textBox.IsEnabled = true;
            button1.IsEnabled = true;
            button2.IsEnabled = false;
            comboBox.IsEnabled = true;
            // Clearing the bar matters because StartTimer does not reset it, so a later start
            // would otherwise continue from the old value.
            progressBar.Value = 0;
            launcherWindow.TaskbarItemInfo.ProgressValue = 0;
        }
    }
}
