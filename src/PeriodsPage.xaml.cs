/*
 * Collects a daily load profile in twelve two-hour periods and the working weekdays and months,
 * charts the load, and passes the results to the report through static fields on Main. The sliders
 * start at Main.avgPowerHour times 100 and are put back to that value when the page loads with
 * Main.avgPowerHourChanged set. Pressing Next writes the sliders into Main.days and recomputes
 * Main.avgPowerHour and Main.workDays. It then checks both values and opens ReportPage only if
 * both are nonzero.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Controls.DataVisualization.Charting;


namespace Calculator
{
    public partial class PeriodsPage : Page
    {
        /// <summary>
        /// The flag is static, so it is shared by every instance of the page: only the first load
        /// in the process ticks all day and month boxes.
        /// </summary>
        public static bool initialized = false;
        public PeriodsPage()
        {
            InitializeComponent();
            ResetPower();
        }
        internal void ResetPower()
        {
            // Main.avgPowerHour is kept as a fraction and the sliders work in hundredths, so 0.75
            // puts every slider at 75.
            sldPower1.Value = sldPower2.Value = sldPower3.Value = sldPower4.Value = sldPower5.Value = sldPower6.Value = sldPower7.Value = sldPower8.Value = sldPower9.Value = sldPower10.Value = sldPower11.Value = sldPower12.Value = Main.avgPowerHour*100;
            ShowChart();
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void ShowChart()
        {
            // Each pair is a period label and its slider value truncated to int, so 74.9 is
            // charted as 74. Replacing DataContext makes the chart take the new list.
            List<KeyValuePair<string, int>> data = new List<KeyValuePair<string, int>>();
            data.Add(new KeyValuePair<string, int>("00-02", (int)sldPower1.Value));
            data.Add(new KeyValuePair<string, int>("02-04", (int)sldPower2.Value));
            data.Add(new KeyValuePair<string, int>("04-06", (int)sldPower3.Value));
            data.Add(new KeyValuePair<string, int>("06-08", (int)sldPower4.Value));
            data.Add(new KeyValuePair<string, int>("08-10", (int)sldPower5.Value));
            data.Add(new KeyValuePair<string, int>("10-12", (int)sldPower6.Value));
            data.Add(new KeyValuePair<string, int>("12-14", (int)sldPower7.Value));
            data.Add(new KeyValuePair<string, int>("14-16", (int)sldPower8.Value));
            data.Add(new KeyValuePair<string, int>("16-18", (int)sldPower9.Value));
            data.Add(new KeyValuePair<string, int>("18-20", (int)sldPower10.Value));
            data.Add(new KeyValuePair<string, int>("20-22", (int)sldPower11.Value));
            data.Add(new KeyValuePair<string, int>("22-24", (int)sldPower12.Value));
            chart.DataContext = data;
        }

        private void sldPower1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            // After a reset every slider is 0, so Next shows the load error until at least one
            // slider is raised.
            sldPower1.Value = sldPower2.Value = sldPower3.Value = sldPower4.Value = sldPower5.Value = sldPower6.Value = sldPower7.Value = sldPower8.Value = sldPower9.Value = sldPower10.Value = sldPower11.Value = sldPower12.Value = 0;
            chkSunday.IsChecked = chkMonday.IsChecked = chkTuesday.IsChecked = chkWednesday.IsChecked =
                chkThursday.IsChecked = chkFriday.IsChecked = chkSaturday.IsChecked = chkDecember.IsChecked = chkJanuary.IsChecked =
                chkFebruary.IsChecked = chkMarch.IsChecked = chkApril.IsChecked = chkMay.IsChecked = chkJune.IsChecked =
                chkJuly.IsChecked = chkAugust.IsChecked = chkSeptember.IsChecked = chkOctober.IsChecked = chkNovember.IsChecked = true;
            ShowChart();
        }

        private void sldPower1_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The chart is refreshed when the mouse is released, not on every value change while
            // dragging.
            ShowChart();
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Main.days receives the raw slider values in period order, indexes 0 to 11.
            Main.days[0] = sldPower1.Value;
            Main.days[1] = sldPower2.Value;
            Main.days[2] = sldPower3.Value;
            Main.days[3] = sldPower4.Value;
            Main.days[4] = sldPower5.Value;
            Main.days[5] = sldPower6.Value;
            Main.days[6] = sldPower7.Value;
            Main.days[7] = sldPower8.Value;
            Main.days[8] = sldPower9.Value;
            Main.days[9] = sldPower10.Value;
            Main.days[10] = sldPower11.Value;
            Main.days[11] = sldPower12.Value;
            // Both totals are cleared first, so pressing Next again does not add to the previous
            // result.
            Main.avgPowerHour = 0;
            Main.avgPowerCount = 0;
            // Periods set to 0 are left out of the average. For example, 50 and 100 with ten zeros
            // give 150 / 2 = 75, which is stored as 0.75. With every period at 0 it stays 0.
            for (int i = 0; i < 12; i++)
                if (Main.days[i] != 0)
                {
                    Main.avgPowerHour += Main.days[i];
                    Main.avgPowerCount++;
                }
            // With no nonzero period the count stays 0 and the division is skipped, so the sum,
            // which is 0, is kept.
            if (Main.avgPowerCount != 0)
                Main.avgPowerHour /= Main.avgPowerCount;
            Main.avgPowerHour /= 100;
            // The number of ticked weekdays, from 0 to 7, is used in the work-day product below.
            int weekDays = 0;
            if (chkSunday.IsChecked.Value)
                weekDays++;
            if (chkMonday.IsChecked.Value)
                weekDays++;
            if (chkTuesday.IsChecked.Value)
                weekDays++;
            if (chkWednesday.IsChecked.Value)
                weekDays++;
            if (chkThursday.IsChecked.Value)
                weekDays++;
            if (chkFriday.IsChecked.Value)
                weekDays++;
            if (chkSaturday.IsChecked.Value)
                weekDays++;
            // The number of ticked months, from 0 to 12, is counted the same way.
            int months = 0;
            if (chkDecember.IsChecked.Value)
                months++;
            if (chkJanuary.IsChecked.Value)
                months++;
            if (chkFebruary.IsChecked.Value)
                months++;
            if (chkMarch.IsChecked.Value)
                months++;
            if (chkApril.IsChecked.Value)
                months++;
            if (chkMay.IsChecked.Value)
                months++;
            if (chkJune.IsChecked.Value)
                months++;
            if (chkJuly.IsChecked.Value)
                months++;
            if (chkAugust.IsChecked.Value)
                months++;
            if (chkSeptember.IsChecked.Value)
                months++;
            if (chkOctober.IsChecked.Value)
                months++;
            if (chkNovember.IsChecked.Value)
                months++;
            // 4.348 is about the number of weeks in a month. Five weekdays over twelve months give
            // 260.88, which Convert.ToInt32 rounds to 261. With no weekday or no month ticked the
            // result is 0.
            Main.workDays = Convert.ToInt32(weekDays * 4.348 * months);
            // These checks run after the Main fields have already been written, so a failed check
            // leaves them updated while the page stays open. The load check comes first, so when
            // both values are missing only that message appears.
            if (Main.avgPowerCount == 0)
            {
                ErrorWindow.ShowError("Пожалуйста укажите загрузку в день");
                return;
            }
            if (Main.workDays == 0)
            {
                ErrorWindow.ShowError("Пожалуйста укажите дни работы");
                return;
            }
            NavigationService.Navigate(new Uri("ReportPage.xaml", UriKind.Relative));
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Default ticks are set only once, so later loads keep whatever the user chose.
            if (!initialized)
            {
                initialized = true;
                chkSunday.IsChecked = chkMonday.IsChecked = chkTuesday.IsChecked = chkWednesday.IsChecked =
                    chkThursday.IsChecked = chkFriday.IsChecked = chkSaturday.IsChecked = chkDecember.IsChecked = chkJanuary.IsChecked =
                    chkFebruary.IsChecked = chkMarch.IsChecked = chkApril.IsChecked = chkMay.IsChecked = chkJune.IsChecked =
                    chkJuly.IsChecked = chkAugust.IsChecked = chkSeptember.IsChecked = chkOctober.IsChecked = chkNovember.IsChecked = true;
            }
            // A new average load from SelectPage puts every slider at it again.
            if (Main.avgPowerHourChanged)
            {
                Main.avgPowerHourChanged = false;
                ResetPower();
            }
            // The chart is redrawn on every load, whether or not the sliders were reset.
            ShowChart();
        }
    }
}
