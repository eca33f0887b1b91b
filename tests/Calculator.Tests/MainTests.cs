using System.Globalization;
using System.Linq;
using System.Xml;
using Calculator;
using Xunit;

namespace Calculator.Tests
{
    public class MainTests
    {
        private static double Power(XmlNode item)
        {
            return double.Parse(((XmlElement)item).GetAttribute("power"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// SelectPage searches the list in fixed slices, each in rising power, and prints the
        /// voltage code through GetVoltage.
        /// </summary>
        [Fact]
        public void DeviceListHoldsTheSlicesThatSelectPageSearches()
        {
            XmlNodeList alldevs = Main.xmlDoc.SelectNodes("//item");
            Assert.Equal(43, alldevs.Count);
            int[][] slices = { new[] { 0, 5 }, new[] { 5, 12 }, new[] { 17, 9 }, new[] { 26, 17 } };
            string[] prefixes = { "ПЧВ-М-", "ПЧВ-Э-", "ПЧВ-НЭ-", "ПЧВ-НМ-" };
            for (int s = 0; s < slices.Length; s++)
            {
                XmlNode[] slice = alldevs.Cast<XmlNode>().Skip(slices[s][0]).Take(slices[s][1]).ToArray();
                Assert.All(slice, item => Assert.StartsWith(prefixes[s], ((XmlElement)item).GetAttribute("name")));
                for (int i = 1; i < slice.Length; i++)
                    Assert.True(Power(slice[i]) > Power(slice[i - 1]));
            }
            Assert.Equal("220", Main.GetVoltage(((XmlElement)alldevs[0]).GetAttribute("voltage")));
            Assert.Equal("380", Main.GetVoltage(((XmlElement)alldevs[5]).GetAttribute("voltage")));
        }

        /// <summary>
        /// Two periods at 50 and 100 per cent, 100 days, a 10 kW motor: 4000 kWh without the ПЧВ.
        /// A pump's power falls with the cube of the load, a compressor's in proportion.
        /// </summary>
        [Theory]
        [InlineData(Main.WorkMode.wmPump, 2250, 1750, 24)]
        [InlineData(Main.WorkMode.wmCompress, 3000, 1000, 42)]
        public void CalculateWorksOutTheSavingAndPayback(Main.WorkMode mode, double energyAfter, double saving, double payback)
        {
            Main.workMode = mode;
            Main.power = 10;
            Main.price = 5;
            Main.devicePrice = 17500;
            Main.days = new double[12];
            Main.days[0] = 50;
            Main.days[1] = 100;
            Main.avgPowerCount = 2;
            Main.workDays = 100;

            Main.Calculate();

            Assert.Equal(4000, Main.energyBefore, 6);
            Assert.Equal(energyAfter, Main.energyAfter, 6);
            Assert.Equal(saving, Main.saving, 6);
            Assert.Equal(saving * 5, Main.savingCost, 6);
            Assert.Equal(payback, Main.payback, 6);
        }
    }
}
