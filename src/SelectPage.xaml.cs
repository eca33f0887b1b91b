/*
 * Collects the load figures and the device choice for a calculation and writes them into the
 * shared static Main fields. The device list holds every item element of Main.xmlDoc after a
 * leading placeholder entry, so combo index n stands for item n-1. On Next the figures are parsed.
 * With the placeholder selected, four fixed slices of the item list are searched for the first
 * device that fits, and the hits are offered in a choice or confirmation dialog. The chosen item
 * index and its price are stored before moving to PeriodsPage. The other handlers keep the feature
 * checkboxes, locked fields and key input consistent.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml;
using System.Globalization;

namespace Calculator
{
    /// <summary>
    /// Логика взаимодействия для SelectPage.xaml
    /// </summary>
    public partial class SelectPage : Page
    {
        /// <summary>
        /// Static, so it outlives single page instances; the first constructor call sets it to
        /// true.
        /// </summary>
        protected static bool initialized;

        /// <summary>
        /// The average load last entered here. PeriodsPage overwrites Main.avgPowerHour with the
        /// average of its sliders, so a new entry is judged against this value.
        /// </summary>
        private static double enteredAvgPowerHour;

        public SelectPage()
        {
            XmlNodeList alldevs = Main.xmlDoc.SelectNodes("//item");

            InitializeComponent();

            // Entry 0 is the placeholder that btnNext_Click treats as a request to search
            // automatically; items follow in document order, so combo index 1 is item 0.
            cmbDevice.Items.Add("Не выбран");

            foreach (XmlElement device in alldevs)
            {
                cmbDevice.Items.Add(device.GetAttribute("name"));
            }
            cmbDevice.SelectedIndex = 0;
            if (!initialized)
            {
                initialized = true;
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Queried again on every click; the slice bounds and Main.selectedDevice are positions
            // in this list in document order.
            XmlNodeList alldevs = Main.xmlDoc.SelectNodes("//item");

            //читаем мощность с клавиатуры
            Main.power = 0;
            // Reset so a current from an earlier click cannot take part in a power-based search,
            // because current is parsed only when power is missing.
            Main.current = 0;
            // Holds the previous entry so a change can be detected once the new text is parsed.
            double prevCoeff = enteredAvgPowerHour;
            Main.avgPowerHour = 0;
            // A failed parse leaves 0, since TryParse writes 0 on failure; replacing commas lets
            // either decimal separator reach the invariant-culture parser.
            Double.TryParse(txtAvgDay.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out Main.avgPowerHour);
            // The field takes a percentage: an entry of 80 becomes 0.8.
            Main.avgPowerHour /= 100;
            enteredAvgPowerHour = Main.avgPowerHour;
            // PeriodsPage clears the flag when it resets its sliders to the new average.
            if (Main.avgPowerHour != prevCoeff)
                Main.avgPowerHourChanged = true;

            // Power takes priority. If it parses to a positive number, current is never read and
            // stays 0. Otherwise a positive current is required, and with neither the error dialog
            // appears and the method returns before any device is chosen.
            if (!Double.TryParse(txtPower.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out Main.power) || Main.power <= 0)
            {
                if (!Double.TryParse(txtCurrent.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out Main.current) || Main.current <= 0)
                {
                    ErrorWindow.ShowError("Пожалуйста укажите мощность или ток");
                    return;
                }
            }
            // Any number that parses is accepted as the price per kWh.
            if (!Double.TryParse(txtPrice.Text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture, out Main.price))
            {
                ErrorWindow.ShowError("Пожалуйста укажите стоимость кВт/ч");
                return;
            }

            // Item index of the automatic pick, taken from the dialog answer below.
            int selected = -1;

            //не выбран ли тип
            if (cmbDevice.SelectedIndex == 0)
            {
                // These are fixed slices of the item list, each a start and a count: mechanical
                // 0–4, electronic 5–16, new electronic 17–25, new mechanical 26–42. The list must
                // keep this order and hold at least 43 items.
                int startMech = 0, countMech = 5;
                int startElec = 5, countElec = 12;
                int startElecNew = 17, countElecNew = 9;
                int startMechNew = 26, countMechNew = 17;

                int bestMech = -1;
                int bestElec = -1;
                int bestElecNew = -1;
                int bestMechNew = -1;

                //флаг для одновременного поиска лучшего и следующего за ним устройства 
                bool first;

                // Sleep or fire rules out the first two slices; failing that, encoder or brake
                // rules out the last two. A count of 0 means that slice's loop never runs and its
                // best index stays -1. If boxes from both groups are checked, the sleep/fire rule
                // wins.
                if (cbSleep.IsChecked == true || cbFire.IsChecked == true)
                {
                    countMech = 0;
                    countElec = 0;
                }
                else
                    if (cbEncoder.IsChecked == true || cbBrake.IsChecked == true)
                    {
                        countElecNew = 0;
                        countMechNew = 0;
                    }

                #region ищем подходящее механическое устройство
                // first records that the hard-start skip has not been used yet in this slice.
                first = true;
                // Takes the first item in the slice whose power (or, in a current-based search,
                // current) reaches the request. With cbHard checked, the first match is skipped
                // and the next match taken: for powers 1.5, 2.2, 4.0, 5.5 and a request of 3.0, a
                // normal search gives 4.0 and a hard one gives 5.5. If the slice ends after the
                // skip, bestMech stays -1.
                for (int i = startMech; i < startMech + countMech; i++)
                {
                    XmlElement device = (XmlElement)(alldevs[i]);
                    // Both attributes are parsed for every item visited, even though only one is
                    // compared; a missing or non-numeric value makes Double.Parse throw.
                    double devPower = Double.Parse(device.GetAttribute("power"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    double devCurrent = Double.Parse(device.GetAttribute("current"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    //  при жестком выборе первое подходящее устройство пропускаем
                    if (Main.power != 0 && devPower >= Main.power)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                            continue;
                        }
                        bestMech = i;
                        break;
                    }
                    // This test applies to current-based searches, where Main.power is 0 after a
                    // failed parse.
                    if (Main.current != 0 && devCurrent >= Main.current)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            // Clearing the flag is enough here because nothing follows in the loop
                            // body, so the loop moves on to the next item.
                            first = false;
                        }
                        else
                        {
                            bestMech = i;
                            break;
                        }
                    }
                }
                #endregion

                #region ищем подходящее электронное устройство
                // Same search as for the mechanical slice, over items 5–16, filling bestElec.
                first = true;
                for (int i = startElec; i < startElec + countElec; i++)
                {
                    XmlElement device = (XmlElement)(alldevs[i]);
                    double devPower = Double.Parse(device.GetAttribute("power"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    double devCurrent = Double.Parse(device.GetAttribute("current"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    //  при жестком выборе первое подходящее устройство пропускаем
                    if (Main.power != 0 && devPower >= Main.power)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                            continue;
                        }
                        bestElec = i;
                        break;
                    }
                    if (Main.current != 0 && devCurrent >= Main.current)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                        }
                        else
                        {
                            bestElec = i;
                            break;
                        }
                    }
                }
                #endregion
                #region ищем подходящее новое электронное устройство
                // Same search over items 17–25, filling bestElecNew.
                first = true;
                for (int i = startElecNew; i < startElecNew + countElecNew; i++)
                {
                    XmlElement device = (XmlElement)(alldevs[i]);
                    double devPower = Double.Parse(device.GetAttribute("power"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    double devCurrent = Double.Parse(device.GetAttribute("current"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    //  при жестком выборе первое подходящее устройство пропускаем
                    if (Main.power != 0 && devPower >= Main.power)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                            continue;
                        }
                        bestElecNew = i;
                        break;
                    }
                    if (Main.current != 0 && devCurrent >= Main.current)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                        }
                        else
                        {
                            bestElecNew = i;
                            break;
                        }
                    }
                }
                #endregion
                #region ищем подходящее новое механическое устройство
                // Same search over items 26–42, filling bestMechNew.
                first = true;
                for (int i = startMechNew; i < startMechNew + countMechNew; i++)
                {
                    XmlElement device = (XmlElement)(alldevs[i]);
                    double devPower = Double.Parse(device.GetAttribute("power"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    double devCurrent = Double.Parse(device.GetAttribute("current"), NumberStyles.Any, CultureInfo.InvariantCulture);
                    //  при жестком выборе первое подходящее устройство пропускаем
                    if (Main.power != 0 && devPower >= Main.power)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                            continue;
                        }
                        bestMechNew = i;
                        break;
                    }
                    if (Main.current != 0 && devCurrent >= Main.current)
                    {
                        if (cbHard.IsChecked == true && first)
                        {
                            first = false;
                        }
                        else
                        {
                            bestMechNew = i;
                            break;
                        }
                    }
                }
                #endregion
                #region если не нашли подходящих - сообщаем, иначе сдвигаем найденные к началу
                // Every slice came up empty or was zeroed by the feature boxes.
                if (bestMech == -1 && bestElec == -1 && bestElecNew == -1 && bestMechNew == -1)
                {
                    ErrorWindow.ShowError("Для заданных параметров не найден подходящий ПЧВ");
                    return;
                }

                // Moves the found indices forward so they fill bestMech, bestElec, bestElecNew and
                // bestMechNew from the front, keeping their order. Example: if only bestElecNew=20
                // and bestMechNew=30 were found, the result is bestMech=20, bestElec=30 and the
                // other two -1. From here bestMech is always set, and bestElec shows whether there
                // is more than one candidate.
                if (bestMech == -1)
                {
                    if (bestElec != -1)
                    {
                        bestMech = bestElec;
                        bestElec = -1;
                    }
                    else
                        if (bestElecNew != -1)
                        {
                            bestMech = bestElecNew;
                            bestElecNew = -1;
                        }
                        else
                            if (bestMechNew != -1)
                            {
                                bestMech = bestMechNew;
                                bestMechNew = -1;
                            }
                }
                if (bestElec == -1)
                {
                    if (bestElecNew != -1)
                    {
                        bestElec = bestElecNew;
                        bestElecNew = -1;
                    }
                    else
                        if (bestMechNew != -1)
                        {
                            bestElec = bestMechNew;
                            bestMechNew = -1;
                        }
                }
                if (bestElecNew == -1 && bestMechNew != -1)
                {
                    bestElecNew = bestMechNew;
                    bestMechNew = -1;
                }


                #endregion

                // At least two candidates, so the user picks one.
                if (bestElec != -1)
                {
                    #region выбор из распознанных
                    //окно выбора между распознанными устройствами
                    SelectDeviceWindow wnd = new SelectDeviceWindow();
                    wnd.Owner = Application.Current.MainWindow;

                    XmlElement dev0 = (XmlElement)(alldevs[bestMech]);
                    // Each line reads: name, power in kW, voltage as returned by Main.GetVoltage,
                    // current in A, price in rubles.
                    wnd.first = dev0.GetAttribute("name") + "  " + dev0.GetAttribute("power") + "кВт " + Main.GetVoltage(dev0.GetAttribute("voltage")) + "В " + dev0.GetAttribute("current") + "А " + dev0.GetAttribute("price") + "руб";
                    XmlElement dev = (XmlElement)(alldevs[bestElec]);
                    wnd.second = dev.GetAttribute("name") + "  " + dev.GetAttribute("power") + "кВт " + Main.GetVoltage(dev.GetAttribute("voltage")) + "В " + dev.GetAttribute("current") + "А " + dev.GetAttribute("price") + "руб";
                    // Lines three and four are set only when those slots were filled.
                    if (bestElecNew != -1)
                    {
                        XmlElement dev3 = (XmlElement)(alldevs[bestElecNew]);
                        wnd.third = dev3.GetAttribute("name") + "  " + dev3.GetAttribute("power") + "кВт " + Main.GetVoltage(dev3.GetAttribute("voltage")) + "В " + dev3.GetAttribute("current") + "А " + dev3.GetAttribute("price") + "руб";
                    }
                    if (bestMechNew != -1)
                    {
                        XmlElement dev4 = (XmlElement)(alldevs[bestMechNew]);
                        wnd.fourth = dev4.GetAttribute("name") + "  " + dev4.GetAttribute("power") + "кВт " + Main.GetVoltage(dev4.GetAttribute("voltage")) + "В " + dev4.GetAttribute("current") + "А " + dev4.GetAttribute("price") + "руб";
                    }
                    // Cancelling returns without navigating; the Main fields written above keep
                    // their new values.
                    if (wnd.ShowDialog() != true)
                        return;

                    // The answer 0–3 maps to the slots in the order they were listed.
                    switch (wnd.selected)
                    {
                        case 0:
                            selected = bestMech;
                            break;
                        case 1:
                            selected = bestElec;
                            break;
                        case 2:
                            selected = bestElecNew;
                            break;
                        case 3:
                            selected = bestMechNew;
                            break;
                    }
                    #endregion
                }
                else
                {
                    // A single candidate, which the compaction placed in bestMech; the user can
                    // only confirm or cancel it.
                    selected = bestMech;
                    #region нет распознанных, вывести это и перейти к следующей странице

                    SelectedDeviceWindow wnd = new SelectedDeviceWindow();
                    wnd.Owner = Application.Current.MainWindow;
                    XmlElement dev0 = (XmlElement)(alldevs[bestMech]);
                    wnd.device = dev0.GetAttribute("name") + "  " + dev0.GetAttribute("power") + "кВт " + Main.GetVoltage(dev0.GetAttribute("voltage")) + "В " + dev0.GetAttribute("current") + "А " + dev0.GetAttribute("price") + "руб";
                    if (wnd.ShowDialog() != true)
                        return;
                    #endregion
                }
                // A current-based search leaves Main.power at 0, so the chosen device's rated
                // power is taken instead.
                if (Main.power == 0)
                {
                    Main.power = Double.Parse(((XmlElement)(alldevs[selected])).GetAttribute("power"), NumberStyles.Any, CultureInfo.InvariantCulture);
                }
                Main.selectedDevice = selected;
            }
            else
            {
                // Manual choice: the placeholder shifts combo indices by one. The power and
                // current checked above came from the text boxes that cmbDevice_SelectionChanged
                // filled from this device.
                Main.selectedDevice = cmbDevice.SelectedIndex - 1;
            }

            // Price of the chosen item, whether it was picked by hand or by the search.
            Main.devicePrice = Double.Parse(((XmlElement)(alldevs[Main.selectedDevice])).GetAttribute("price"), NumberStyles.Any, CultureInfo.InvariantCulture);
            // Goes forward through the journal when a forward entry exists, and otherwise opens
            // PeriodsPage.
            if (NavigationService.CanGoForward)
                NavigationService.GoForward();
            else
                NavigationService.Navigate(new Uri("PeriodsPage.xaml", UriKind.Relative));
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        /// <summary>
        /// Picking a real device copies its power and current into the boxes, sets the feature
        /// boxes to match its group and locks all of them, so btnNext_Click takes the device as it
        /// is. Picking the placeholder again clears the page through btnReset_Click and unlocks the
        /// two text boxes.
        /// </summary>
        private void cmbDevice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbDevice.SelectedIndex != 0)
            {
                XmlNodeList alldevs = Main.xmlDoc.SelectNodes("//item");
                XmlElement device = (XmlElement)(alldevs[cmbDevice.SelectedIndex - 1]);

                txtPower.Text = device.GetAttribute("power");
                txtCurrent.Text = device.GetAttribute("current");
                // Combo index above 17 means item 17 or later, the two newer slices (17–42); those
                // get sleep and fire, and earlier items get encoder and brake.
                if (cmbDevice.SelectedIndex > 17)
                {
                    cbSleep.IsChecked = true;
                    cbFire.IsChecked = true;
                    cbEncoder.IsChecked = false;
                    cbBrake.IsChecked = false;
                }
                else
                {
                    cbSleep.IsChecked = false;
                    cbFire.IsChecked = false;
                    cbEncoder.IsChecked = true;
                    cbBrake.IsChecked = true;
                }
                cbFire.IsEnabled = false;
                cbSleep.IsEnabled = false;
                cbHard.IsEnabled = false;
                cbEncoder.IsEnabled = false;
                cbBrake.IsEnabled = false;
                txtPower.IsEnabled = false;
                txtCurrent.IsEnabled = false;
            }
            else
            {
                btnReset_Click(this, new RoutedEventArgs());
                txtPower.IsEnabled = true;
                txtCurrent.IsEnabled = true;
            }
        }

        /// <summary>
        /// Lets through digits, '.', the numpad decimal key (it types ',' in a Russian layout, which
        /// btnNext_Click reads as '.'), editing and navigation keys, and any Ctrl or Alt combination
        /// such as clipboard shortcuts. Every other key, including comma and letters, is swallowed.
        /// </summary>
        private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bool isNumeral = ((e.Key >= Key.NumPad0) && (e.Key <= Key.NumPad9)) || (e.Key == Key.Decimal);
            bool isDigital = ((e.Key >= Key.D0) && (e.Key <= Key.D9)) || (e.Key == Key.OemPeriod);
            //цифровые и NumPad клавиши обрабатываем отдельно, с проверкой модификаторов
            if (isDigital || isNumeral)
                if (Keyboard.Modifiers != ModifierKeys.None)
                {
                    // Shift counts as a modifier here, so Shift+digit, which types a symbol, is
                    // swallowed along with Ctrl or Alt plus a digit.
                    e.Handled = true;
                    return;
                }
            //проверяем модификаторы (shift допускается)
            bool isCommand = ((Keyboard.Modifiers != ModifierKeys.None) && (Keyboard.Modifiers != ModifierKeys.Shift)) ||
                //команды редактирования с любых клавиатур
               (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Insert ||
               //разрешаем навигацию курсором
               e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right ||
               e.Key == Key.Up || e.Key == Key.Tab || e.Key == Key.Next ||
               e.Key == Key.Prior || e.Key == Key.Return ||
               e.Key == Key.Escape || e.Key == Key.Home ||
               e.Key == Key.End);

            // Examples: Ctrl+V passes as a command, '5' passes as a digit, and 'a' or Shift+'a' is
            // swallowed.
            e.Handled = !isCommand && !isDigital && !isNumeral;
        }

        /// <summary>
        /// Shared by the five feature boxes; cbHard's own state plays no part. Checking encoder or
        /// brake disables fire and sleep, and checking fire or sleep disables encoder and brake.
        /// With none checked, every box is re-enabled, including cbHard.
        /// </summary>
        private void cbHard_Checked(object sender, RoutedEventArgs e)
        {
            if (cbEncoder.IsChecked == true || cbBrake.IsChecked == true)
            {
                cbFire.IsEnabled = false;
                cbSleep.IsEnabled = false;
                cbEncoder.IsEnabled = true;
                cbBrake.IsEnabled = true;
                return;
            }
            else if (cbFire.IsChecked == true || cbSleep.IsChecked == true || cbBrake.IsChecked == true)
            {
                cbEncoder.IsEnabled = false;
                cbBrake.IsEnabled = false;
                cbFire.IsEnabled = true;
                cbSleep.IsEnabled = true;
                return;
            }
            // Reached only when all four feature boxes are unchecked; in this handler it is the
            // only path that re-enables cbHard after a device choice has locked it.
            cbFire.IsEnabled = true;
            cbSleep.IsEnabled = true;
            cbHard.IsEnabled = true;
            cbEncoder.IsEnabled = true;
            cbBrake.IsEnabled = true;
        }

        /// <summary>
        /// Restores the empty starting state: placeholder device, all boxes unchecked and enabled,
        /// all text cleared. The enabled state of txtPower and txtCurrent is left alone; the
        /// placeholder branch of cmbDevice_SelectionChanged sets it after calling this.
        /// </summary>
        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            cmbDevice.SelectedIndex = 0;
            cbFire.IsEnabled = true;
            cbSleep.IsEnabled = true;
            cbHard.IsEnabled = true;
            cbEncoder.IsEnabled = true;
            cbBrake.IsEnabled = true;
            txtPower.Text = "";
            txtCurrent.Text = "";
            txtPrice.Text = "";
            txtAvgDay.Text = "";
            cbSleep.IsChecked = false;
            cbFire.IsChecked = false;
            cbHard.IsChecked = false;
            cbEncoder.IsChecked = false;
            cbBrake.IsChecked = false;
        }
    }
}
