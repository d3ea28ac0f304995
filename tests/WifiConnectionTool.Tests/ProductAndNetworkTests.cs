using System.Globalization;
using System.Threading;
using WA10WifiSetupTool.Sources;
using WA10WifiSetupTool.Sources.Utility;
using Xunit;

namespace WifiConnectionTool.Tests
{
    public class ProductTests
    {
        [Theory]
        [InlineData(cProduct.PRODUCT_TYPE.WA10, 6830020L, "WA10")]
        [InlineData(cProduct.PRODUCT_TYPE.DR_S150, 6130150L, "D06")]
        [InlineData(cProduct.PRODUCT_TYPE.DR_S130, 6130220L, "D15")]
        [InlineData(cProduct.PRODUCT_TYPE.R50, 6130210L, "D14")]
        public void EachProductHasItsDeviceKeyAndSsidPrefix(cProduct.PRODUCT_TYPE id, long key, string prefix)
        {
            Assert.Equal(key, cProduct.GetProductKeyById(id));
            Assert.Equal(prefix, cProduct.GetFirstKeyofSSID(id));
        }

        [Fact]
        public void NamesLeadBackToTheirProductAndAnUnknownNameToNoType()
        {
            foreach (cProduct.PRODUCT_TYPE id in new[] { cProduct.PRODUCT_TYPE.WA10, cProduct.PRODUCT_TYPE.DR_S150,
                                                         cProduct.PRODUCT_TYPE.DR_S130, cProduct.PRODUCT_TYPE.R50 })
            {
                Assert.Equal(id, cProduct.GetIdByName(cProduct.GetNameById(id)));
            }
            Assert.Equal(cProduct.PRODUCT_TYPE.NOTYPE, cProduct.GetIdByName("DRS150"));
        }
    }

    public class WirelessNetworkTests
    {
        private const int Open = 1, Rsna = 6, RsnaPsk = 7;
        private const int None = 0, Tkip = 2, Ccmp = 4, Wep = 0x101;

        private static CWirelessNetwork Network(int cipher, int auth)
        {
            return new CWirelessNetwork("HomeNet", 80, cipher, auth);
        }

        [Fact]
        public void AuthTextTellsOpenFromWepAndNamesWpa2Psk()
        {
            Assert.Equal("OPEN", Network(None, Open).GetAuthMethodString());
            Assert.Equal("WEP", Network(Wep, Open).GetAuthMethodString());
            Assert.Equal("WPA2-PSK", Network(Ccmp, RsnaPsk).GetAuthMethodString());
        }

        [Fact]
        public void KeyIsNeededWithItsLengthOnlyWhereTheNetworkIsSecured()
        {
            Assert.True(Network(Ccmp, RsnaPsk).IsPasswordRequired());
            Assert.Equal(64, Network(Ccmp, RsnaPsk).PasswordRequiredLeng());
            Assert.True(Network(Wep, Open).IsPasswordRequired());
            Assert.Equal(26, Network(Wep, Open).PasswordRequiredLeng());
            Assert.False(Network(None, Open).IsPasswordRequired());
            Assert.Equal(-1, Network(None, Open).PasswordRequiredLeng());
        }

        [Fact]
        public void OpenIsSupportedOnlyForWa10AndRsnaNever()
        {
            Assert.True(Network(None, Open).isSuportAuthAlgorithm(true));
            Assert.False(Network(None, Open).isSuportAuthAlgorithm(false));
            Assert.False(Network(Ccmp, Rsna).isSuportAuthAlgorithm(true));
        }

        [Fact]
        public void ProfileEncryptionWordFollowsTheCipher()
        {
            Assert.Equal("AES", Network(Ccmp, RsnaPsk).GetEncryptionMetholdCustStr());
            Assert.Equal("TKIP", Network(Tkip, RsnaPsk).GetEncryptionMetholdCustStr());
            Assert.Equal("NOEN", Network(None, Open).GetEncryptionMetholdCustStr());
        }
    }

    public class LanguageTests
    {
        [Theory]
        [InlineData("de-DE", "german")]
        [InlineData("zh-CN", "chinese")]
        [InlineData("zh-TW", "english")]
        public void PreparationPicturesFolderFollowsTheCulture(string culture, string folder)
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Assert.Equal(folder, new CSetLanguage().getFolderImgDRS150());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
