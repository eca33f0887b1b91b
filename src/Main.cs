using System;
using System.IO;
using System.Xml;

namespace Calculator
{
    /// <summary>
    /// Data shared by the pages: the kind of equipment, the device list and the figures that the
    /// pages collect for the calculation.
    /// </summary>
    public static class Main
    {
        public enum WorkMode { wmPump, wmVent, wmCompress }

        public static WorkMode workMode;

        /// <summary>
        /// The device list, loaded once from devices.xml in the program's folder.
        /// </summary>
        public static XmlDocument xmlDoc = LoadDevices();

        public static double power;
        public static double current;
        public static double price;
        public static double avgPowerHour;
        public static double devicePrice;
        public static bool avgPowerHourChanged;
        public static int avgPowerCount;
        public static int selectedDevice;
        public static int workDays;

        /// <summary>
        /// Load of each two-hour period, in percent.
        /// </summary>
        public static double[] days = new double[12];

        /// <summary>
        /// Results of Calculate: energy a year without and with the ПЧВ and the saving in kWh,
        /// the saving in roubles a year and the payback in months.
        /// </summary>
        public static double energyBefore;
        public static double energyAfter;
        public static double saving;
        public static double savingCost;
        public static double payback;

        private static XmlDocument LoadDevices()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml"));
            return doc;
        }

        /// <summary>
        /// Without a ПЧВ the motor runs at its rated power through every working period. With it,
        /// the motor of a pump or a fan slows to the flow needed and its power falls with the cube
        /// of the speed; a compressor's power falls in proportion to its load.
        /// </summary>
        public static void Calculate()
        {
            // Each period is two hours long.
            double hours = 2 * avgPowerCount * workDays;
            energyBefore = power * hours;
            energyAfter = 0;
            for (int i = 0; i < 12; i++)
                if (days[i] != 0)
                {
                    double load = days[i] / 100;
                    double k = workMode == WorkMode.wmCompress ? load : load * load * load;
                    energyAfter += power * 2 * workDays * k;
                }
            saving = energyBefore - energyAfter;
            savingCost = saving * price;
            payback = devicePrice / savingCost * 12;
        }

        /// <summary>
        /// Turns the voltage code of the list into volts: "1" is single-phase 220, "3" is
        /// three-phase 380. Any other code is returned as it is.
        /// </summary>
        public static string GetVoltage(string code)
        {
            switch (code)
            {
                case "1":
                    return "220";
                case "3":
                    return "380";
                default:
                    return code;
            }
        }
    }
}
