using System;
using System.IO;
using System.Linq;
using WA10WifiSetupTool.Sources;
using WA10WifiSetupTool.Sources.Utility;
using Xunit;

namespace WifiConnectionTool.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void DetectionListsEachAccessPointOfTheProductOnce()
        {
            string networks = Path.GetTempFileName();
            File.WriteAllLines(networks, new[]
            {
                "*HomeNet\t7\t4\t90\tsecret123",
                "WA10123456\t7\t4\t80\t06953476",
                "WA10123456\t7\t4\t40\t06953476",
                "WA10654321\t7\t4\t70\t07484341",
                "WA1012345\t7\t4\t70\t",
                "WA101234567\t7\t4\t70\t",
                "D061234567\t7\t4\t70\t",
            });
            Environment.SetEnvironmentVariable("WLAN_STANDIN_NETWORKS", networks);
            try
            {
                CWirelessNetworkManager manager = new CWirelessNetworkManager();
                manager.UpdateDeviceAPNetworkByProductId(cProduct.PRODUCT_TYPE.WA10);

                string[] found = Enumerable.Range(0, manager.GetWirelessNetworkCount())
                                           .Select(i => manager.GetWirelessNetwork(i).GetNetworkName()).ToArray();
                Assert.Equal(new[] { "WA10123456", "WA10654321" }, found);
            }
            finally
            {
                Environment.SetEnvironmentVariable("WLAN_STANDIN_NETWORKS", null);
                File.Delete(networks);
            }
        }

        [Fact]
        public void SettingsReachTheDeviceThroughCommandSender()
        {
            Assert.Equal(0, new CallMyDlls().SetWifiInfo("HomeNet", "secret123"));

            string record = File.ReadAllLines(Path.Combine(Path.GetTempPath(), "commandsender-settings.txt")).Last();
            Assert.EndsWith("ssid=HomeNet&password=secret123", record);
        }
    }
}
