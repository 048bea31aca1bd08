/*
 * Handlers for controls declared in a resource dictionary's XAML: the close button minimizes the
 * main window instead of closing it, the more button opens its own context menu, and the about and
 * exit items hand off to App.
 */
namespace Zapusk {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    
    
    /// <summary>
    /// WindowStyle
    /// </summary>
    public partial class WindowStyle : System.Windows.ResourceDictionary {
        
        private void CloseClick(object sender, RoutedEventArgs e) {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }
        
        private void MoreClick(object sender, RoutedEventArgs e) {
            Button _butSender = (sender as Button);
            ContextMenu _contextMenu = _butSender.ContextMenu;
            // PlacementTarget anchors the popup at the clicked button before IsOpen shows it.
            _contextMenu.PlacementTarget = _butSender;
            _contextMenu.IsOpen = true;
        }
        
        private void AboutMenuItemClick(object sender, RoutedEventArgs e) {
            App.ShowAboutWindow();
        }
        
        private void ExitMenuItemClick(object sender, RoutedEventArgs e) {
            App.ExitApplication();
        }
    }
}
