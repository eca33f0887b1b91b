/*
 * Shows a modal message dialog owned by the main window: ShowError creates the window, stores the
 * message in text and blocks in ShowDialog until OK closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calculator
{
    /// <summary>
    /// Логика взаимодействия для ErrorWindow.xaml
    /// </summary>
    public partial class ErrorWindow : Window
    {
        public string text;
        
        public static void ShowError(string t)
        {
            ErrorWindow wnd = new ErrorWindow();
            wnd.Owner = Application.Current.MainWindow;
            wnd.text = t;
            wnd.ShowDialog();
        }

                
        public ErrorWindow()
        {
            InitializeComponent();
            // text is still null at this point because ShowError assigns it after construction, so
            // Window_Activated is what puts the message into the label.
            label1.Content = text;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            label1.Content = text;
        }
    }
}
