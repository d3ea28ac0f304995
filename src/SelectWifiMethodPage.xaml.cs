using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WA10WifiSetupTool.Sources.Utility;


//-----------------------------------------------------------------------------
namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// WiFi connect method.
    /// </summary>
    public enum EWIFIMETHOD
    {
        CURCONNECTWIFI = 0,
        LISTWIFI,
        INPUTOTHER,
        NOSELECT
    }

    /// <summary>
    /// WiFi connect method selection page.
    /// </summary>
    public partial class SelectWifiMethodPage : Page
    {
        /// <summary>
        /// Current PC WiFi connection information.
        /// </summary>
        private CWirelessNetwork m_currentWifiConnect = new CWirelessNetwork();

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectWifiMethodPage()
        {
            InitializeComponent();
        }

        #region Event module

        /// <summary>
        /// This event occurs when the current WiFi connection is selected.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void radiobtn_setupWifiSelect1_Checked(object sender, RoutedEventArgs e)
        {
            // The field itself is passed as nw, so whatever the method assigns to nw lands in the
            // field, including null when the lookup throws.
            updateSelecWifiInfoMethod(true, ref m_currentWifiConnect);
        }

        private void radiobtn_setupWifiSelect1_Unchecked(object sender, RoutedEventArgs e)
        {
            // Also runs when this page unchecks the button itself, so the label stays empty until
            // new text is written.
            label_setupWifiCurrentConnectInfo.Text = "";
        }

        /// <summary>
        /// Event occurs when a key is pressed on the checkbox WiFi 1.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void radiobtn_setupWifiSelect1_KeyDown(object sender, KeyEventArgs e)
        {
            //In the enter key when the check in the checkbox.
            if (e.Key.Equals(Key.Return))
            {
                // Setting a radio button to false leaves none of the three checked, which
                // getSelecWifiInfoMethod reports as NOSELECT.
                radiobtn_setupWifiSelect1.IsChecked = !radiobtn_setupWifiSelect1.IsChecked;
            }
        }

        /// <summary>
        /// Event occurs when a key is pressed on the checkbox WiFi 2.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void radiobtn_setupWifiSelect2_KeyDown(object sender, KeyEventArgs e)
        {
            //In the enter key when the check in the checkbox.
            if (e.Key.Equals(Key.Return))
            {
                radiobtn_setupWifiSelect2.IsChecked = !radiobtn_setupWifiSelect2.IsChecked;
            }
        }

        /// <summary>
        /// Event occurs when a key is pressed on the checkbox WiFi 3.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void radiobtn_setupWifiSelect3_KeyDown(object sender, KeyEventArgs e)
        {
            //In the enter key when the check in the checkbox.
            if (e.Key.Equals(Key.Return))
            {
                radiobtn_setupWifiSelect3.IsChecked = !radiobtn_setupWifiSelect3.IsChecked;
            }
        }

        #endregion

        #region Method module

        /// <summary>
        /// Get current WiFi connect method.
        /// </summary>
        ///
        /// <returns>EWIFIMETHOD. WiFi connect method (CURCONNECTWIFI, LISTWIFI, INPUTOTHER, NOSELECT).</returns>
        public int getSelecWifiInfoMethod()
        {
            EWIFIMETHOD WifiMethod = EWIFIMETHOD.CURCONNECTWIFI;

            if(radiobtn_setupWifiSelect1.IsChecked == true)
            {
                WifiMethod = EWIFIMETHOD.CURCONNECTWIFI;
            }
            else if(radiobtn_setupWifiSelect2.IsChecked == true)
            {
                WifiMethod = EWIFIMETHOD.LISTWIFI;
            }
            else if(radiobtn_setupWifiSelect3.IsChecked == true)
            {
                WifiMethod = EWIFIMETHOD.INPUTOTHER;
            }
            else
            {
                WifiMethod = EWIFIMETHOD.NOSELECT;
            }

            // Returned as int; compare it against the cast EWIFIMETHOD values.
            return (int)WifiMethod;
        }

        /// <summary>
        /// Update information selected WiFi connect method.
        /// </summary>
        ///
        /// <param name="isShowErr">true:Show error message, false:Do not show error message.</param>
        /// <param name="nw">When the current PC WiFi connection information is valid, the WiFi setting information is set.</param>
        ///
        /// <returns>true:Success, false:Fail.</returns>
        public bool updateSelecWifiInfoMethod(bool isShowErr, ref CWirelessNetwork nw)
        {
            string FormattedText = "";

            try
            {
                CWirelessNetworkManager p = new CWirelessNetworkManager();
                // Only Win32Exception is handled; any other exception from the lookup reaches the
                // caller.
                p.GetCurrentConnectedNetwork(ref m_currentWifiConnect);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                if(isShowErr == true)
                {
                    CMessageBox msgbox = new CMessageBox();
                    msgbox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_ERROR_CANNOT_GETWIFI,
                                CMessageBox.MSGBOXTYPE.OK,
                                ex.Message);
                }
                // Unchecking raises Unchecked, which clears the current-connection label.
                radiobtn_setupWifiSelect1.IsChecked = false;
                nw = null;
                return false;
            }

            // nw gets the same instance as the field, not a copy.
            nw = m_currentWifiConnect;

            // check Authentication Algorithm
            cProduct pType = StartPage.getProductType;
            // Only WA10 checks with true; every other id, including unlisted ones, checks with
            // false.
            bool isWA10 = true;

            if (pType.Id != cProduct.PRODUCT_TYPE.WA10)
            {
                isWA10 = false;
            }

            // Setting the button to true raises Checked only if it was unchecked; that handler
            // calls this method again with isShowErr true, so a nested lookup runs first. Both
            // branches set the button before writing the label, so the text survives the clear
            // done by Unchecked.
            if (m_currentWifiConnect.isSuportAuthAlgorithm(isWA10) == true)
            {
                // available
                radiobtn_setupWifiSelect1.IsChecked = true;
                FormattedText = (string)Application.Current.FindResource("msgBox_currentPCWifiok");
                // With network name Home the label reads <msgBox_currentPCWifiok>, then --, SSID
                // :Home and -- on separate lines.
                FormattedText += "\r\n";  // add Enter

                // Bar
                FormattedText += "--\r\n";

                // SSID
                FormattedText += "SSID :";
                FormattedText += m_currentWifiConnect.GetNetworkName();
                FormattedText += "\r\n";

                // Bar
                FormattedText += "--\r\n";

                // Display
                label_setupWifiCurrentConnectInfo.Text = FormattedText;

                // Dye the character of this part in black
                label_setupWifiCurrentConnectInfo.Foreground = new SolidColorBrush(Colors.Black);
                // Black undoes the grey set by the unsupported branch on an earlier call.
                radiobtn_setupWifiSelect1.Foreground = new SolidColorBrush(Colors.Black);
                label_setupWifiInfoSub1.Foreground = new SolidColorBrush(Colors.Black);


                // Set radio button information that it can be selected to return
                return true;
            }
            else
            {
                // Disable the selection of device
                radiobtn_setupWifiSelect1.IsChecked = false;

                // Generate a display message
                FormattedText  = string.Format("SSID: {0}\r\n", m_currentWifiConnect.GetNetworkName());            
                // For network Home the text is "SSID: Home", a line break, then the auth column
                // label, ": ", the auth method name, a space and the unsupported warning.
                FormattedText += (string)Application.Current.FindResource("table_colum_AuthAlgoItem");
                FormattedText += string.Format(": {0}" , m_currentWifiConnect.GetAuthMethodString());
                FormattedText += " ";
                FormattedText += (string)Application.Current.FindResource("msgBox_war_unsupportAuth");

                // Display the authentication method did not support
                label_setupWifiCurrentConnectInfo.Text = FormattedText;

                // The displayed section changes the color with no characteristic
                label_setupWifiCurrentConnectInfo.Foreground = new SolidColorBrush(Colors.DarkSlateGray);
                radiobtn_setupWifiSelect1.Foreground = new SolidColorBrush(Colors.DarkGray);
                label_setupWifiInfoSub1.Foreground = new SolidColorBrush(Colors.DarkGray);

                // Set information that can not be selected to the return value
                return false;
            }
        }

        /// <summary>
        /// Get current WiFi information.
        /// </summary>
        ///
        /// <returns>CWirelessNetwork. Current Connect WiFi information.</returns>
        public CWirelessNetwork getCurrentWifiInfo()
        {
            // Null after a failed lookup started by the Checked handler, because that call writes
            // null into this field.
            return m_currentWifiConnect;
        }

        #endregion
    }
}
