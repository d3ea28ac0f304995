/*
 * Shows the access points of the detected devices and lets the user mark any number of them.
 * updateDeviceAPList scans through UpdateDeviceAPNetwork and fills m_deviceAPList for the grid,
 * plus m_devArrNetWork with the matching network objects at the same index. Unlike the access
 * point page, the cell handlers only toggle the clicked check box and clear no other row.
 * getSelectDevice then returns the network of every marked row.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WA10WifiSetupTool.Sources.Utility;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// DetectWA10Page.xaml の相互作用ロジック
    /// </summary>
    public partial class DetectWA10Page : Page
    {
        //検知したデバイスのWifiAPの一覧
        ObservableCollection<CAPInfoTable> m_deviceAPList = new ObservableCollection<CAPInfoTable>();
        /// <summary>
        /// Same length and order as m_deviceAPList; getSelectDevice relies on this to map rows back
        /// to networks.
        /// </summary>
        List<CWirelessNetwork> m_devArrNetWork = new List<CWirelessNetwork>();

        //========================================================================

        /// <summary>
        /// インスタンス
        /// </summary>
        public DetectWA10Page()
        {
            InitializeComponent();
            //検品装置のタイプ
            cProduct tmpProduct = StartPage.getProductType;
            
            //ラベルに装置名を書き込む
            string moji = label_detectDeviceItem1.Text;
            // The label text taken from the XAML is a template whose %s is filled with the product
            // name.
            label_detectDeviceItem1.Text = moji.Replace("%s", tmpProduct.Name);

            //装置がDRS150以外の記述
            if (tmpProduct.Id != cProduct.PRODUCT_TYPE.DR_S150)
            {
                // For any product other than DR_S150, the second label text is replaced by this
                // resource string, again filling %s with the product name.
                moji = (string)Application.Current.FindResource("label_detectDeviceItem2DRS150");
                label_detectDeviceItem2.Text = moji.Replace("%s", tmpProduct.Name);
            }

            //ItemSource登録
            DeviceListDataGrid.ItemsSource = m_deviceAPList;
        }
        
        //========================================================================

        private void btn_update_Click(object sender, RoutedEventArgs e)
        {
            updateDeviceAPList();
        }

        /// <summary>
        /// DataGridのCell上でのキーダウン時のイベントハンドラ
        /// </summary>
        private void DataGridCell_KeyDown(object sender, KeyEventArgs e)
        {
            // Acts only when the key press comes straight from a cell, meaning the cell itself has
            // keyboard focus; presses from the cell's content are ignored.
            if (e.Key.Equals(Key.Return))
            {
                // Cellを単一に使う
                var cell = e.OriginalSource as DataGridCell;

                // セルが選択されていて、かつCheckBoxの場合
                if (cell != null && cell.Column is DataGridCheckBoxColumn)
                {
                    // セルを編集状態にする
                    this.DeviceListDataGrid.BeginEdit();

                    // CheckBoxを取得する
                    var chkbox = cell.Content as CheckBox;

                    // チェックを反転する
                    if (chkbox != null) chkbox.IsChecked = !chkbox.IsChecked;
                }
            }
        }

        /// <summary>
        /// DataGridのCell上でのマウスクリック下時のイベントハンドラ
        /// </summary>
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Uses sender, the cell the handler is attached to, instead of walking the visual tree
            // from the clicked element.
            DataGridCell cell = sender as DataGridCell;
                      
            if (cell != null && cell.Column is DataGridCheckBoxColumn)
            {
                this.DeviceListDataGrid.BeginEdit();

                CheckBox cBox = cell.Content as CheckBox;
                if (cBox != null)
                {
                    cBox.IsChecked = !cBox.IsChecked;
                }
            }
        }
                
        /// <summary>
        /// 検知した装置のリストを取得
        /// </summary>
        public bool updateDeviceAPList()
        {
            //VGから取得した情報をクリア
            m_deviceAPList.Clear();
            m_devArrNetWork.Clear();

            try
            {
                CWirelessNetworkManager manager = new CWirelessNetworkManager();

                //nativeWifi取得の確実性向上の為、3回リトライ
                int devCount = 0;
                for( int retryCount=0 ; retryCount < 3 ; retryCount++)
                {
                    // Runs up to three scans with a one second wait after each empty one, the same
                    // as updateWifiList.
                    manager.UpdateDeviceAPNetwork();
                    devCount = manager.GetWirelessNetworkCount();
                    if (0 < devCount)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                
                // If no device is found after all three scans, the method returns false without
                // showing a message.
                if (devCount < 1)
                {
                    return false;
                }

                //配列宣言
                CAPInfoTable[] tmpArr = new CAPInfoTable[devCount];

                // Filling both lists in one loop keeps each row at the same index as its network
                // object.
                for (int index = 0; index < devCount; index++)
                {
                    //index番目のCWirelessNetworkクラスを格納
                    CWirelessNetwork tmpWifi = manager.GetWirelessNetwork(index);
                    m_devArrNetWork.Add(tmpWifi);

                    tmpArr[index] = new CAPInfoTable();

                    //SSIDをセット
                    tmpArr[index].SSIDItem = tmpWifi.GetNetworkName();

                    //AuthMethodをセット(表示用なのでstringでセット)
                    tmpArr[index].AuthAlgoItem = tmpWifi.GetAuthMethodString();
                }


                //wifi情報を格納
                for (int index = 0; index < tmpArr.Length; index++)
                {
                    m_deviceAPList.Add(tmpArr[index]);
                }

                //1件のみなら0番目のやつをCheckedにしてあげる処理
                if( tmpArr.Length == 1 )
                {
                    // When only one device is found, it is marked at once so it can be used
                    // without a click.
                    m_deviceAPList[0].IsSelectItem = true;
                }

            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // A scan failure is shown to the user and turned into a false result, so callers
                // only need the return value.
                CMessageBox box = new CMessageBox();
                box.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_ERROR_CANNOT_GETWIFI, CMessageBox.MSGBOXTYPE.OK, ex.Message);
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// 選択されたもののSSIDリストを渡す
        /// </summary>
        public bool getSelectDevice(ref List<CWirelessNetwork> selectList)
        {
            // The caller's list is emptied first, so on a false result it comes back empty.
            selectList.Clear();

            bool result = false;

            // Collects every marked row in grid order. For example, with rows 0 and 2 marked,
            // selectList receives those two networks.
            for (int index = 0; index < m_deviceAPList.Count; index++)
            {
                //選択されていたら
                if (m_deviceAPList[index].IsSelectItem)
                {
                    selectList.Add(m_devArrNetWork[index]);
                    
                    result = true;
                }
            }
            //選択の有無を返す
            return result;
        }


    }
}
