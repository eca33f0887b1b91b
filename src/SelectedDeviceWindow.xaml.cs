/*
 * Confirmation dialog for a single automatically found device. The caller sets device before
 * showing it, and ShowDialog returns true for OK and false for Cancel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Calculator
{
    /// <summary>
    /// Логика взаимодействия для SelectedDeviceWindow.xaml
    /// </summary>
    public partial class SelectedDeviceWindow : Window
    {
        public string device;
        public SelectedDeviceWindow()
        {
            InitializeComponent();
            label1.Content = "";
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // device is assigned after the constructor runs, so the label is filled here rather
            // than in the constructor.
            label1.Content = device;
        }
    }
}
