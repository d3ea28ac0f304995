/*
 * Collects an SSID, a security type and a key for a network the user types in by hand. The key is
 * held in two controls, a password box and a plain text box. The show-key check box swaps which
 * one is visible and copies the value across. The security combo box sets the key length limit and
 * hides the key fields for NONE. getInputWifiInfo syncs the two key controls, then writes the
 * name, auth method, cipher and key into the caller's CWirelessNetwork.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WA10WifiSetupTool.Sources.Utility;
using NativeWifi;


namespace WA10WifiSetupTool.Sources
{

    /// <summary>
    /// InputOtherWifiPage.xaml の相互作用ロジック
    /// </summary>
    public partial class InputOtherWifiPage : Page
    {
        public InputOtherWifiPage()
        {
            InitializeComponent();

            //入力制限
            ssid_txt.MaxLength = 32;
            // SSIDs are limited to 32 per 802.11, and 64 is the longest WPA/WPA2 PSK key. Both key
            // controls get the same limit so either one can hold the full value.
            security_key_pass.MaxLength = 64;
            security_key_txt.MaxLength = 64;

            //コンボボックスのアイテム数を設定
            string[] teisuu;

            //デバイスがDRS150の場合は、NONEとWEPがある。
            if( StartPage.getProductType.Id == cProduct.PRODUCT_TYPE.DR_S150)
            {
                // DR_S150 also offers NONE and WEP; for every product, WPA/WPA2 PSK is the last
                // entry.
                teisuu = new string[] { "NONE", "WEP", "WPA/WPA2 PSK" };
            }
            else
            {
                teisuu = new string[] { "WPA/WPA2 PSK" };
            }

            // After this loop the last index is selected: 2 for the three DR_S150 entries, or 0
            // for the single entry otherwise.
            foreach( var mojirestu in teisuu)
            { 
                CombSecurity.Items.Add(mojirestu);              
            }            
            //デフォルトを "WPA/WPA2 PSK"にセット
            CombSecurity.SelectedIndex = teisuu.Length-1;           
        }
        
        //============================================

        private void isShowSecurityKey_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the key as plain text, copying it from the password box first so that no typed
            // character is lost.
            this.security_key_pass.Visibility = Visibility.Hidden;
            this.security_key_txt.Visibility = Visibility.Visible;
            this.security_key_txt.Text = security_key_pass.Password;
            security_key_txt.Focus();
        }

        private void isShowSecurityKey_Unchecked(object sender, RoutedEventArgs e)
        {
            // Does the reverse of the Checked handler: the plain text is copied back into the
            // password box before the box is shown.
            this.security_key_pass.Visibility = Visibility.Visible;
            this.security_key_txt.Visibility = Visibility.Hidden;
            this.security_key_pass.Password = security_key_txt.Text;
            security_key_pass.Focus();
        }

        private void CombSecurity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                        
            //AuthType None選択時
            if( CombSecurity.SelectedItem.ToString().Equals("NONE"))
            {
                //キーセキュリティ情報はクリアしておく
                this.isShowSecurityKey.IsChecked = false;
                // Clearing both controls means a key typed before choosing NONE is not kept.
                security_key_pass.Password = "";
                security_key_txt.Text = "";

                //キーセキュリティ入力項目をアウト
                this.label_inputSetupWifiInfo_sub1.Visibility = Visibility.Collapsed;
                // Collapsed, rather than Hidden, removes the key fields from the layout as well as
                // from view.
                this.security_key_txt.Visibility = Visibility.Collapsed;
                this.security_key_pass.Visibility = Visibility.Collapsed;
                
                this.isShowSecurityKey.Visibility = Visibility.Collapsed;
                //処理終了
                return;
            }

            //キーセキュリティ入力項目をセット
            this.label_inputSetupWifiInfo_sub1.Visibility = Visibility.Visible;
            // Reached for WEP and WPA/WPA2 PSK. The key fields come back, and which one is shown
            // follows the show-key check box.
            this.isShowSecurityKey.Visibility = Visibility.Visible;
            
            //キーセキュリティ表示
            if (this.isShowSecurityKey.IsChecked == true)
            {
                // The visible control holds the latest value, so it is copied into the hidden one
                // before the views are set.
                security_key_pass.Password = security_key_txt.Text;

                this.security_key_txt.Visibility = Visibility.Visible;
                this.security_key_pass.Visibility = Visibility.Hidden;
            }
            else//キーセキュリティ非表示
            {
                security_key_txt.Text = security_key_pass.Password;

                this.security_key_txt.Visibility = Visibility.Hidden;
                this.security_key_pass.Visibility = Visibility.Visible;
            }            
            
            //Authが"WEP"の場合バイト数設定
            if (CombSecurity.SelectedItem.ToString().Equals("WEP"))
            {                
                // WEP keys are limited to 26 characters. For example, a 30 character key already
                // typed is cut to its first 26, and the text box gets the same value.
                security_key_pass.MaxLength = 26;
                security_key_txt.MaxLength = 26;

                //入力済みのパスワードが26byteを超える場合は26byteでカット
                if (security_key_pass.Password.Length > 26)
                {
                    security_key_pass.Password = security_key_pass.Password.Substring(0, 26);
                    security_key_txt.Text = security_key_pass.Password;
                }
            }
            else
            {
                // Any other type goes back to the 64 character limit; a key that was cut for WEP
                // stays cut.
                security_key_pass.MaxLength = 64;
                security_key_txt.MaxLength = 64;
            }
        }

        //========================================================================

        private void isShowSecurityKey_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Return on the focused check box toggles it, which fires the Checked or
            // Unchecked handler above.
            if (e.Key.Equals(Key.Return))
            {
                this.isShowSecurityKey.IsChecked = !this.isShowSecurityKey.IsChecked;
            }
        }

        /// <summary>
        /// SSIDやSecurityを取得する処理
        /// </summary>
        /// <param name="wifiTable">wifiの情報を格納するテーブル</param>
        public void getInputWifiInfo(ref CWirelessNetwork wifiTable , bool tryGet = false)
        {
            
            //Keyが見えていて(Trueで)、テキストボックスが表示されている時、パスワードボックスにKeyを書き込む
            if ( this.isShowSecurityKey.IsChecked == true )
            {
                // Whichever control is visible has the latest edits, so it is copied into the
                // other. The password box is then the one read below.
                security_key_pass.Password = security_key_txt.Text;
            }
            else
            {
                security_key_txt.Text = security_key_pass.Password;
            }
            
            //wifiTableに格納
            wifiTable.SetNetworkName( ssid_txt.Text );
            
            //SecurityType
            switch( (string)CombSecurity.SelectedItem)
            {
                //入力したもののAuthに従ってwifiTableに値を格納
                case "NONE":
                    // NONE uses open authentication with no cipher and sets no key.
                    wifiTable.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.None);
                    wifiTable.SetAuthMethod((int)Wlan.Dot11AuthAlgorithm.IEEE80211_Open);
                    break;
                case "WEP":
                    // WEP sets the WEP cipher with open authentication and passes the key.
                    wifiTable.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.WEP);
                    wifiTable.SetAuthMethod((int)Wlan.Dot11AuthAlgorithm.IEEE80211_Open);
                    wifiTable.SetPassword(security_key_pass.Password);
                    break;
                // This case sets only the auth method and the key; no encryption method is set
                // here.
                case "WPA/WPA2 PSK":
                    // tryGet chooses WPA-PSK instead of WPA2-PSK. The key passed is the same either
                    // way.
                    if (!tryGet)
                    {
                        wifiTable.SetAuthMethod((int)Wlan.Dot11AuthAlgorithm.RSNA_PSK); //WPA-2PSK AES
                        wifiTable.SetPassword(security_key_pass.Password);
                    }
                    else
                    {
                        wifiTable.SetAuthMethod((int)Wlan.Dot11AuthAlgorithm.WPA_PSK); //WPA-PSK AES
                        wifiTable.SetPassword(security_key_pass.Password);
                    }
                    break;
                default:
                    //ここには来んはず
                    break;
            }
        }

    }
}
