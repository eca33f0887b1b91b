/*
 * A modal dialog that offers up to four choices as radio buttons, with the first one selected. The
 * caller fills first to fourth before showing it. After an OK result, selected holds the chosen
 * index from 0 to 3. Options after the first empty string are hidden, even if later strings are
 * set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Calculator
{
    /// <summary>
    /// Interaction logic for SelectDeviceWindow.xaml
    /// </summary>
    public partial class SelectDeviceWindow : Window
    {
        public string first;
        public string second;
        public string third;
        public string fourth;
        /// <summary>
        /// Stays 0 unless OK is pressed.
        /// </summary>
        public int selected;
        public SelectDeviceWindow()
        {
            InitializeComponent();
            label1.Content = "Для заданной конфигурации доступны следующие ПЧВ.\nПожалуйста выберите предпочтительный:";
            rbFirst.IsChecked = true;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            if (rbFirst.IsChecked.Value)
                selected = 0;
            else if (rbSecond.IsChecked.Value)
                selected = 1;
            else if (rbThird.IsChecked.Value)
                selected = 2;
            else if (rbFourth.IsChecked.Value)
                selected = 3;
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        /// <summary>
        /// Activated fires each time the window gains focus, so the labels and visibility are
        /// applied again each time. The first option is always shown, even when first is empty.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            rbFirst.Content = first;
            if (string.IsNullOrEmpty(second))
            {
                rbSecond.Visibility = Visibility.Hidden;
                rbThird.Visibility = Visibility.Hidden;
                rbFourth.Visibility = Visibility.Hidden;
                return;
            }
            else rbSecond.Content = second;

            if (string.IsNullOrEmpty(third))
            {
                rbThird.Visibility = Visibility.Hidden;
                rbFourth.Visibility = Visibility.Hidden;
                return;
            }
            else rbThird.Content = third;
            if (string.IsNullOrEmpty(fourth))
            {
                rbFourth.Visibility = Visibility.Hidden;
                return;
            }
            else rbFourth.Content = fourth;
        }
    }
}
