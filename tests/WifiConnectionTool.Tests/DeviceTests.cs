using System;
using System.IO;
using System.Linq;
using System.Reflection;
using NativeWifi;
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
                // Quality 80 is -60 dBm, quality 70 is -65 dBm.
                Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, 2).Select(i => manager.GetWirelessNetwork(i).GetSignalIntensity()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("WLAN_STANDIN_NETWORKS", null);
                File.Delete(networks);
            }
        }

        [Fact]
        public void ProfileOfASharedKeyWepNetworkJoinsIt()
        {
            string networks = Path.GetTempFileName();
            File.WriteAllLines(networks, new[] { "OfficeWep\t2\t0x101\t60\tabcde" });
            Environment.SetEnvironmentVariable("WLAN_STANDIN_NETWORKS", networks);
            WlanClient.WlanInterface wlanIface = new WlanClient().Interfaces[0];
            try
            {
                wlanIface.Scan();
                CWirelessNetwork network = new CWirelessNetwork("OfficeWep", -70, (int)Wlan.Dot11CipherAlgorithm.WEP, (int)Wlan.Dot11AuthAlgorithm.IEEE80211_SharedKey);
                network.SetPassword("abcde");
                // ConnectNetwork hands the interface this profile.
                string profileXml = (string)typeof(CWirelessNetworkManager).GetMethod("getProfileXml", BindingFlags.NonPublic | BindingFlags.Static)
                                                                         .Invoke(null, new object[] { network });
                wlanIface.SetProfile(Wlan.WlanProfileFlags.AllUser, profileXml, true);
                Assert.True(wlanIface.ConnectSynchronously(Wlan.WlanConnectionMode.Profile, Wlan.Dot11BssType.Any, "OfficeWep", 10000));
            }
            finally
            {
                wlanIface.Disconnect();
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
