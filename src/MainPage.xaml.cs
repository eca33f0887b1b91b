/*
 * Start page with one button per work mode. Each handler records its mode in the shared
 * Main.workMode and then moves to the device selection page. If the navigation journal has a
 * forward entry, it goes forward to that entry. Only when there is no forward history does it
 * navigate to a fresh SelectPage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Calculator
{
    /// <summary>
    /// Логика взаимодействия для MainPage.xaml
    /// </summary>
    public partial class MainPage : Page
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void btnPump_Click(object sender, RoutedEventArgs e)
        {
            Main.workMode = Main.WorkMode.wmPump;
            // The same navigation step appears in all three handlers; only the stored mode
            // differs.
            if (NavigationService.CanGoForward)
                NavigationService.GoForward();
            else
                NavigationService.Navigate(new Uri("SelectPage.xaml", UriKind.Relative));
        }

        private void btnVents_Click(object sender, RoutedEventArgs e)
        {
            Main.workMode = Main.WorkMode.wmVent;
            if (NavigationService.CanGoForward)
                NavigationService.GoForward();
            else
                NavigationService.Navigate(new Uri("SelectPage.xaml", UriKind.Relative));
        }

        private void btnComps_Click(object sender, RoutedEventArgs e)
        {
            Main.workMode = Main.WorkMode.wmCompress;
            if (NavigationService.CanGoForward)
                NavigationService.GoForward();
            else
                NavigationService.Navigate(new Uri("SelectPage.xaml", UriKind.Relative));
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
