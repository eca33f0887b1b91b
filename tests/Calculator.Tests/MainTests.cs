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
    }
}
