using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using WA10WifiSetupTool.Sources.Utility;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// Wi-Fi configuration result display page.
    /// </summary>
    public partial class SetupResultPage : Page
    {

        #region Private Method module

        /// <summary>
        /// Process to customise initialize.
        /// </summary>
        ///
        /// <param name="type">Models(WA10, R50, R30, DRS150)</param>
        private void customiseInitialize(cProduct type)
        {
            // Hidden keeps the label's layout space. Ids not listed keep the label as declared.
            switch (type.Id)
            {
                case cProduct.PRODUCT_TYPE.WA10:
                    label_setupResult1_1.Visibility = Visibility.Visible;
                    break;

                case cProduct.PRODUCT_TYPE.R50:
                case cProduct.PRODUCT_TYPE.DR_S130:
                case cProduct.PRODUCT_TYPE.DR_S150:
                    label_setupResult1_1.Visibility = Visibility.Hidden;
                    break;

                default:
                    break;
            }

        }

        #endregion

        /// <summary>
        /// WiFi setup result list. (Binding data to display.)
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CDevSetupRes> m_devSetupRes = new System.Collections.ObjectModel.ObservableCollection<CDevSetupRes>();


        #region Public Method module

        /// <summary>
        /// Constructor.
        /// </summary>
        public SetupResultPage()
        {
            InitializeComponent();

            //Register the binding data.
            DeviceListDataGrid.ItemsSource = m_devSetupRes;

            cProduct productType = StartPage.getProductType;
            customiseInitialize(productType);
        }

        /// <summary>
        /// Update the list of WiFi setup result.
        /// </summary>
        ///
        /// <param name="deviceList">PC WiFi setup target.</param>
        /// <param name="resList">WiFi setup result.</param>
        public void UpdateSetupResultScreen(List<CWirelessNetwork> deviceList, System.ComponentModel.Win32Exception[] resList)
        {
            // Sequentially add PC information related to the success or failure of reset in the list
            for (int i = 0; i < deviceList.Count; i++)
            {
                // resList[i] is the result for deviceList[i], and resList must have at least
                // deviceList.Count entries; a null entry means success.
                string setupRes = (string)Application.Current.FindResource("label_setupRes_success");

                // Value of this setup is error, setup cancelled
                if (resList[i] != null)
                {
                    setupRes = (string)Application.Current.FindResource("label_setupRes_failure");
                    // Rows are appended to any already shown, so a second call adds a second set.
                    // CDevSetupRes raises no change notification, so set row values before adding
                    // the row.
                    m_devSetupRes.Add(new CDevSetupRes() { SetupRes = setupRes,
                                                           SSIDItem = deviceList[i].GetNetworkName(),
                                                           DetailFaidItem = resList[i].Message });
                }
                else
                {
                    // Success rows leave DetailFaidItem null; MacAdressItem and SerialNumberItem
                    // are never set here.
                    m_devSetupRes.Add(new CDevSetupRes() { SetupRes = setupRes,
                                                           SSIDItem = deviceList[i].GetNetworkName() });
                }
            }
        }

        #endregion

    }

    /// <summary>
    /// Wi-Fi configuration result structure.
    /// </summary>
    public class CDevSetupRes
    {
        /// <summary>
        /// Get/Set the WiFi configuration of the success or failure.
        /// </summary>
        public string SetupRes { get; set; }

        /// <summary>
        /// Get/Set the PC name.
        /// </summary>
        public string SSIDItem { get; set; }

        /// <summary>
        /// Get/Set the MAC Address.
        /// </summary>
        public string MacAdressItem { get; set; }

        /// <summary>
        /// Get/Set the serial number.
        /// </summary>
        public string SerialNumberItem { get; set; }

        /// <summary>
        /// Get/Set the detailed error message at the time of configuration WiFi failure.
        /// </summary>
        public string DetailFaidItem { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CDevSetupRes()
        {
        }
    }
}
