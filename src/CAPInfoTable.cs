/*
 * Holds one row of a Wi-Fi access point grid: a selection flag, display strings for SSID, MAC
 * address, serial number and auth method, and a password.
 */
namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// DataGrid表示用のWifiAP情報
    /// </summary>
    public class CAPInfoTable
    {
        public string Password;

        public bool IsSelectItem { get; set; }

        public string SSIDItem { get; set; }

        public string MacAdressItem { get; set; }

        public string SerialNumberItem { get; set; }

        public string AuthAlgoItem { get; set; }

        public CAPInfoTable()
        {
        }
    }
}
