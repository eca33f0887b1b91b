/*
 * Reruns Main.Calculate from the figures the earlier pages left in Main's static fields, then
 * fills the labels with the kind of equipment, the chosen device's attributes, the inputs and the
 * results. Back returns to the previous page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace Calculator
{
    /// <summary>
    /// Логика взаимодействия для ReportPage.xaml
    /// </summary>
    public partial class ReportPage : Page
    {
        public ReportPage()
        {
            InitializeComponent();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// The calculation runs on every load, so the report follows the pages before it.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Main.Calculate();
            switch (Main.workMode)
            {
                case Main.WorkMode.wmPump:
                    lblMode.Content = "Насос";
                    break;
                case Main.WorkMode.wmVent:
                    lblMode.Content = "Вентилятор";
                    break;
                case Main.WorkMode.wmCompress:
                    lblMode.Content = "Компрессор";
                    break;
            }
            // selectedDevice counts across every item of the list in document order, so it must be
            // below the item count.
            XmlElement dev = (XmlElement)(Main.xmlDoc.SelectNodes("//item")[Main.selectedDevice]);
            lblDevice.Content = dev.GetAttribute("name") + "  " + dev.GetAttribute("power") + "кВт " + Main.GetVoltage(dev.GetAttribute("voltage")) + "В " + dev.GetAttribute("current") + "А " + dev.GetAttribute("price") + "руб";
            lblPower.Content = Main.power.ToString("0.##");
            lblPrice.Content = Main.price.ToString("0.00");
            // avgPowerHour is kept as a fraction and shown in percent: 0.75 shows as 75.
            lblAvgPower.Content = (Main.avgPowerHour * 100).ToString("0");
            // Each period lasts two hours, so 3 periods show as 6.
            lblHours.Content = (2 * Main.avgPowerCount).ToString();
            lblDays.Content = Main.workDays.ToString();
            lblEnergyBefore.Content = Main.energyBefore.ToString("0");
            lblEnergyAfter.Content = Main.energyAfter.ToString("0");
            lblSaving.Content = Main.saving.ToString("0");
            lblSavingCost.Content = Main.savingCost.ToString("0.00");
            // Payback is in months, with at most one decimal: 24.0 shows as 24.
            lblPayback.Content = Main.payback.ToString("0.#");
        }
    }
}
