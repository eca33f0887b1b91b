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

        private static XmlDocument LoadDevices()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.xml"));
            return doc;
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
