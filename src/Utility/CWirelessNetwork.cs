/*
 * Keeps one Wi-Fi network's SSID, password and signal strength, plus its cipher and authentication
 * algorithms stored as the int values of the native DOT11 enums. One constructor takes these
 * values from a scanned Wlan.WlanAvailableNetwork and converts signal quality to a dBm-like RSSI.
 * IsEqual then matches a later scan result against the stored values. The remaining methods derive
 * a signal tier, display labels for the auth and cipher types, whether a password is needed and
 * its length class, and whether the product can use the auth type.
 */
using NativeWifi;

namespace WA10WifiSetupTool.Sources.Utility
{
    /// <summary>
    /// Summary description for CWirelessNetwork.
    /// </summary>
    public class CWirelessNetwork
    {

        /// <summary>
        /// GetSignalIntensity returns these values as ints: 1 is strongest and 3 is weakest.
        /// </summary>
        private enum eWirelessNetwork_Signal_type
        {
            WirelessNetwork_Signal_High = 1,
            WirelessNetwork_Signal_Middle = 2,
            WirelessNetwork_Signal_Low = 3
        }




        // 属性変数
        protected string m_strNetworkName;   // 名前
        /// <summary>
        /// Set only through SetPassword; it stays null until then, since no constructor sets it.
        /// </summary>
        protected string m_strPassword;      // パスワード
        /// <summary>
        /// Holds dBm-like units: negative for scanned networks and 0 after the default constructor.
        /// </summary>
        protected int m_nRSSI;               // 受信強度
        /// <summary>
        /// Holds a DOT11_CIPHER_ALGORITHM value as an int; the methods below compare it against
        /// members of that enum.
        /// </summary>
        protected int m_nEncryptionMethod;   // 暗号化の種類
        protected int m_nAuthMethod;         // 認証の種類

        /// <summary>
        /// デフォルトのコンストラクタ
        /// </summary>
        public CWirelessNetwork()
        {
            // 属性変数を初期化
            m_nRSSI = 0;
            m_nEncryptionMethod = 0;
            m_nAuthMethod = 0;
        }

        /// <summary>
        /// 引数付コンストラクタ
        /// </summary>
        /// <param name="lpszNetworkName">名前</param>
        /// <param name="nRSSI">受信強度</param>
        /// <param name="nEncryption">暗号化の種類</param>
        /// <param name="nAuth">認証の種類</param>
        public CWirelessNetwork(string lpszNetworkName, int nRSSI, int nEncryption, int nAuth)
        {
            // 属性変数に値を設定する
            m_strNetworkName = lpszNetworkName;
            m_nRSSI = nRSSI;
            m_nEncryptionMethod = nEncryption;
            m_nAuthMethod = nAuth;
        }

        /// <summary>
        /// wlanデータから暗号化方式を取得
        /// </summary>
        /// <param name="info"></param>
        public CWirelessNetwork(Wlan.WlanAvailableNetwork info)
        {
            m_strNetworkName = info.dot11Ssid.ToString();
            // Signal quality 0..100 stands for -100..-50 dBm.
            m_nRSSI = (int)info.wlanSignalQuality / 2 - 100;

            // 暗号化の種類を取得（AES/WEP/TKIP）
            m_nEncryptionMethod = (int)info.dot11DefaultCipherAlgorithm;
            // 認証の種類を取得（Open/Shared/WPA）
            m_nAuthMethod = (int)info.dot11DefaultAuthAlgorithm;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~CWirelessNetwork()
        {
        }

        /// <summary>
        /// 一致判定
        /// </summary>
        /// <param name="info">WlanAvailableNetworkクラス</param>
        /// <returns>一致する場合true</returns>
        public bool IsEqual(Wlan.WlanAvailableNetwork info)
        {
            // SSID比較
            string lpszName = info.dot11Ssid.ToString();
            // SSIDs are compared with ordinal, case-sensitive string equality. Signal strength and
            // password are not compared, so the same network with a new signal reading still
            // matches.
            if (m_strNetworkName != lpszName)
                return false;

            if (m_nEncryptionMethod != (int)info.dot11DefaultCipherAlgorithm)
                return false;
            if (m_nAuthMethod != (int)info.dot11DefaultAuthAlgorithm)
                return false;

            return true;
        }
        /// Summary description for SetNetworkName.
        public void SetNetworkName(string value)
        {
            m_strNetworkName = value;
        }

        /// <summary>
        /// Network名を取得
        /// </summary>
        /// <returns>Network名</returns>
        public string GetNetworkName()
        {
            return m_strNetworkName;
        }

        /// <summary>
        /// 受信強度を設定
        /// </summary>
        /// <param name="value">受信強度</param>
        public void SetRSSI(int value)
        {
            m_nRSSI = value;
        }

        /// <summary>
        /// 受信強度を取得
        /// </summary>
        /// <returns>受信強度</returns>
        public int GetRSSI()
        {
            return m_nRSSI;
        }

        /// <summary>
        /// 受信強度の段階を取得
        /// </summary>
        /// <returns>1:強 2:中 3:弱</returns>
        public int GetSignalIntensity()
        {
            // Both thresholds are inclusive: -60 gives 1, -61 through -80 give 2, and -81 or lower
            // gives 3. The default RSSI of 0 counts as high.
            if (m_nRSSI >= -60)
                return (int)eWirelessNetwork_Signal_type.WirelessNetwork_Signal_High;
            if (m_nRSSI >= -80)
                return (int)eWirelessNetwork_Signal_type.WirelessNetwork_Signal_Middle;

            return (int)eWirelessNetwork_Signal_type.WirelessNetwork_Signal_Low;
        }

        /// <summary>
        /// 暗号化の種類を設定
        /// </summary>
        /// <param name="value">暗号の種類</param>
        public void SetEncryptionMethod(int value)
        {
            m_nEncryptionMethod = value;
        }

        /// <summary>
        /// 暗号化の種類を取得
        /// </summary>
        /// <returns>暗号の種類</returns>
        public int GetEncryptionMethod()
        {
            return m_nEncryptionMethod;
        }

        /// <summary>
        /// 認証の種類を設定
        /// </summary>
        /// <param name="value">認証の種類</param>
        public void SetAuthMethod(int value)
        {
            m_nAuthMethod = value;
        }

        /// <summary>
        /// 認証の種類を取得
        /// </summary>
        /// <returns>認証の種類</returns>
        public string GetAuthMethodString()
        {
            string strAuth = "";

            // Auth values that have no case give "Unknown".
            switch (m_nAuthMethod)
            {
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_80211_OPEN:
                    strAuth = "OPEN";
                    // An open network with any cipher other than NONE is labelled "WEP" instead of
                    // "OPEN".
                    if (m_nEncryptionMethod != (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_NONE)
                        strAuth = "WEP";
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_80211_SHARED_KEY:
                    strAuth = "SHARED";
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA:
                    strAuth = "WPA";
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK:
                    strAuth = "WPA-PSK";
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA:
                    strAuth = "WPA2";
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK:
                    strAuth = "WPA2-PSK";
                    break;
                default:
                    strAuth = "Unknown";
                    break;
            }

            return strAuth;
        }

        /// <summary>
        /// 認証の種類を取得
        /// </summary>
        /// <returns>認証の種類</returns>
        public int GetAuthMethod()
        {
            return m_nAuthMethod;
        }

        public void SetPassword(string val)
        {
            m_strPassword = val;
        }
        /// <summary>
        /// パスワードを取得
        /// </summary>
        /// <returns>パスワード</returns>
        public string GetPassword()
        {
            return m_strPassword;
        }

        /// <summary>
        /// パスワードの入力が必須か判定する
        /// </summary>
        /// <returns>パスワードが必須であるか</returns>
        public bool IsPasswordRequired()
        {

            // WPA の場合には、パスワードが必須
            if ((m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK))
            {
                // The four WPA and RSNA algorithms need a password whatever the cipher.
                return true;
            }

            // 暗号化されている（暗号化の種類がNONE以外）の場合は、パスワードが必須
            if (m_nEncryptionMethod != (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_NONE)
            {
                // This is reached for open or shared-key auth. Any cipher other than NONE, such as
                // WEP, requires a key; only NONE together with a non-WPA auth returns false.
                return true;
            }


            return false;
        }

        /// <summary>
        /// 申請を行うに当たり、パスワードの設定が必須か調べた結果、必要な場合は長さを返却する。
        /// </summary>
        /// <returns>パスワードが文字列(64時)か、16進数(26桁)か判定のために返却する
        ///             ０以上は入力は必須であることを示す。
        ///             設定不必要な場合は-1を返却する。
        ///             </returns>
        public int PasswordRequiredLeng()
        {
            // WPA の場合には、パスワードが必須
            if ((m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA)
                || (m_nAuthMethod == (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK))
            {
                // Makes the same two checks in the same order as IsPasswordRequired, so a
                // non-negative result occurs exactly when that method returns true. The two
                // methods must be changed together.
                return 64;
            }

            // 暗号化されている（暗号化の種類がNONE以外）の場合は、パスワードが必須
            if (m_nEncryptionMethod != (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_NONE)
            {
                return 26;
            }


            return -1;


        }
        /// <summary>
        /// 認証の種類がサポート対象か判定する
        /// </summary>
        /// <returns>サポート対象であるか</returns>
        public bool isSuportAuthAlgorithm(bool isWA10)
        {
            bool isSuport = false;
            // Open auth counts as supported only when isWA10 is true. Shared key, WPA-PSK and
            // RSNA-PSK are supported for every product, while WPA and RSNA without PSK fall to the
            // default and return false.
            switch (m_nAuthMethod)
            {
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_80211_OPEN:
                    isSuport = true;
                    if (!isWA10)
                    {
                        isSuport = false;
                    }
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_80211_SHARED_KEY:
                    isSuport = true;
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_WPA_PSK:
                    isSuport = true;
                    break;
                case (int)WlanNativeStructs.DOT11_AUTH_ALGORITHM.DOT11_AUTH_ALGO_RSNA_PSK:
                    isSuport = true;
                    break;
                default:
                    isSuport = false;
                    break;
            }
            return isSuport;
        }

        /// <summary>
        /// 暗号化方式を取得
        /// </summary>
        /// <returns>暗号化方式</returns>
        public string GetEncryptionMetholdCustStr()
        {
            // The initial "AES" is always replaced because the switch has a default. Any cipher
            // besides NONE, TKIP and CCMP, including the WEP ciphers, gives "WEP".
            string strEncp = "AES";
            switch (m_nEncryptionMethod)
            {
                case (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_NONE:
                    strEncp = "NOEN";
                    break;
                case (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_TKIP:
                    strEncp = "TKIP";
                    break;
                case (int)WlanNativeStructs.DOT11_CIPHER_ALGORITHM.DOT11_CIPHER_ALGO_CCMP:
                    strEncp = "AES";
                    break;
                default:
                    strEncp = "WEP";
                    break;
            }
            return strEncp;

        }
    }
}
