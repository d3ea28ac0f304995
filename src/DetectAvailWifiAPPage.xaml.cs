/*
 * Lists the Wi-Fi access points the PC can see and lets the user pick one of them. updateWifiList
 * scans through CWirelessNetworkManager and fills two lists together: m_availWifiListTable, which
 * the grid shows, and m_wifiAPArrNetWork, which holds the matching network objects at the same
 * index. The cell handlers clear IsSelectItem on every other row before toggling the clicked one.
 * getSelectWifi later maps the marked row back to its network object through that shared index.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WA10WifiSetupTool.Sources.Utility;
using ScannerManagementServiceLibrary;

namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// DetectAvailWifiAPPage.xaml の相互作用ロジック
    /// </summary>
    public partial class DetectAvailWifiAPPage : Page
    {
        /// <summary>
        /// Writes error entries when a scan started from btn_update_Click fails.
        /// </summary>
        private CWrilteLog m_writelog = new CWrilteLog();
        /// <summary>
        /// Rows bound to the grid in the constructor; because this is an ObservableCollection,
        /// Clear and Add show up in the grid without rebinding.
        /// </summary>
        private ObservableCollection<CAPInfoTable> m_availWifiListTable = new ObservableCollection<CAPInfoTable>();
        /// <summary>
        /// Network objects kept in the same order as m_availWifiListTable, so index i here matches
        /// row i there.
        /// </summary>
        private List<CWirelessNetwork> m_wifiAPArrNetWork = new List<CWirelessNetwork>();

        //========================================================================

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DetectAvailWifiAPPage()
        {
            InitializeComponent();
            //検品装置のタイプ
            cProduct tmpProduct = StartPage.getProductType;

            //label_availWifiList2用のリソース文字列取得
            string moji = (string)Application.Current.FindResource("label_availWifiList2");

            // DR_S150 also accepts open and WEP networks, so its label lists more security types
            // in place of %s.
            if (tmpProduct.Id == cProduct.PRODUCT_TYPE.DR_S150)
            {
                //DRS150の文字
                label_availWifiList2.Text = moji.Replace("%s", "OPEN, WEP, WPA / WPA2 PSK");
            }
            else
            {
                //DRS150以外の文字
                label_availWifiList2.Text = moji.Replace("%s", "WPA / WPA2 PSK");
            }   
            
            //ItemSource登録
            availWifiListDataGrid.ItemsSource = m_availWifiListTable;
        }

        //========================================================================

        private void btn_update_Click(object sender, RoutedEventArgs e)
        {
            // Only Win32Exception is caught here, where it is logged and shown to the user; any
            // other exception from updateWifiList goes on to the caller.
            try
            {
                updateWifiList();
                
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                m_writelog.WRITELOG(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex.ToString(), CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                CMessageBox box = new CMessageBox();
                box.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_ERROR_CANNOT_GETWIFI, CMessageBox.MSGBOXTYPE.OK, ex.Message);
            }
        }

        /// <summary>
        /// DataGridのCell上でのキーダウン時のイベントハンドラ
        /// </summary>
        private void DataGridCell_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key.Equals(Key.Return))
            {
                // Walks up from the element that got the key press until it reaches a cell or a
                // column header. If it reaches a header, the search stops and the key press
                // changes nothing.
                DependencyObject curDep = (DependencyObject)e.OriginalSource;

                while ((curDep != null) && !(curDep is DataGridCell) && !(curDep is System.Windows.Controls.Primitives.DataGridColumnHeader))
                {
                    curDep = VisualTreeHelper.GetParent(curDep);
                }

                // Null means the walk left the visual tree without finding a cell or header.
                if (curDep == null)
                    return;

                if (curDep is DataGridCell)
                {
                    DataGridCell cell = curDep as DataGridCell;

                    //whlie句で行を検索
                    while (curDep != null && !(curDep is DataGridRow))
                    {
                        curDep = VisualTreeHelper.GetParent(curDep);
                    }
                    // The row is found by a second upward walk that starts from the cell itself.
                    DataGridRow row = curDep as DataGridRow;

                    //無視されたものがdataGridItemsに反映
                    for (int index = 0; index < this.availWifiListDataGrid.Items.Count; index++)
                    {
                        // Rows are matched by position, and every row except the one pressed loses
                        // its mark. For example, pressing on row 1 of three clears rows 0 and 2.
                        if (index != row.GetIndex())
                        {
                            this.m_availWifiListTable[index].IsSelectItem = false;
                        }
                    }

                    //反転処理
                    if (cell != null && cell.Column is DataGridCheckBoxColumn)
                    {
                        // Only the check box column toggles. BeginEdit puts the grid into edit
                        // mode before the check box state is flipped.
                        this.availWifiListDataGrid.BeginEdit();
                        CheckBox cBox = cell.Content as CheckBox;
                        if (cBox != null)
                        {
                            cBox.IsChecked = !cBox.IsChecked;
                        }
                    }

                    // CAPInfoTable raises no change notifications, so the grid is refreshed to
                    // redraw the cleared IsSelectItem values.
                    availWifiListDataGrid.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// DataGridのCell上でのマウスクリック下時のイベントハンドラ
        /// </summary>
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs the same steps as DataGridCell_KeyDown, for a left mouse press seen before the
            // grid handles it.
            DependencyObject curDep = (DependencyObject)e.OriginalSource;
            while ( (curDep != null) && !(curDep is DataGridCell) && !(curDep is System.Windows.Controls.Primitives.DataGridColumnHeader) )
            {
                curDep = VisualTreeHelper.GetParent(curDep);
            }

            if (curDep == null)
                return;

            if (curDep is DataGridCell )
            {
                DataGridCell cell = curDep as DataGridCell;
                
                //whlie句で行を検索
                while (curDep != null &&  !(curDep is DataGridRow) )
                {
                    curDep = VisualTreeHelper.GetParent(curDep);
                }
                DataGridRow row = curDep as DataGridRow;
                
                //無視されたものがdataGridItemsに反映
                for (int index = 0; index < this.availWifiListDataGrid.Items.Count; index++)
                {
                    if (index != row.GetIndex())
                    {
                        this.m_availWifiListTable[index].IsSelectItem = false;
                    }
                }
                
                //反転処理
                if (cell != null && cell.Column is DataGridCheckBoxColumn)
                {
                    this.availWifiListDataGrid.BeginEdit();
                    CheckBox cBox = cell.Content as CheckBox;
                    if (cBox != null)
                    {
                        cBox.IsChecked = !cBox.IsChecked;
                    }
                }

                availWifiListDataGrid.Items.Refresh();
            }
        }

        /// <summary>
        /// 接続可能なWifiSSID一覧の取得
        /// </summary>
        public void updateWifiList()
        {
            //VGから取得した情報をクリア
            m_availWifiListTable.Clear();
            // Both lists are emptied first so that they refill with the same length and order.
            m_wifiAPArrNetWork.Clear();

            try
            {
                CWirelessNetworkManager manager = new CWirelessNetworkManager();

                //nativeWifi取得の確実性向上の為、3回リトライ
                int networkCount = 0;
                // Runs up to three scans and stops at the first one that finds a network. Each
                // empty result waits one second, so three empty scans block the calling thread for
                // about three seconds. If all three are empty, the grid is left empty and no error
                // is raised.
                for (int retryCount = 0; retryCount < 3; retryCount++)
                {
                    manager.UpdateWirelessNetwork();
                    networkCount = manager.GetWirelessNetworkCount();
                    if (0 < networkCount)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                }

                //取得できたwifiの数
                if (0 < networkCount)
                {
                    //配列宣言
                    CAPInfoTable[] tmpArr = new CAPInfoTable[networkCount];

                    // Each network adds one object to m_wifiAPArrNetWork and one row to tmpArr in
                    // the same step, which keeps the two index orders aligned.
                    for (int index = 0; index < networkCount; index++)
                    {
                        //index番目のCWirelessNetworkクラスを格納
                        CWirelessNetwork tmpWifi = manager.GetWirelessNetwork(index);
                        m_wifiAPArrNetWork.Add(tmpWifi);

                        tmpArr[index] = new CAPInfoTable();

                        //SSIDをセット
                        tmpArr[index].SSIDItem = tmpWifi.GetNetworkName();

                        //AuthMethodをセット(表示用なのでstringでセット)
                        tmpArr[index].AuthAlgoItem = tmpWifi.GetAuthMethodString();
                    }
                    //wifi情報を格納
                    for (int index = 0; index < tmpArr.Length; index++)
                    {
                        // Rows reach the bound collection only after every row has been built.
                        m_availWifiListTable.Add(tmpArr[index]);
                    }
                }
            }
            catch
            {
                // Exceptions reach the caller unchanged; btn_update_Click handles the
                // Win32Exception case.
                throw;
            }
        }

        /// <summary>
        /// 選択されたもののSSIDとアルゴリズムを渡す
        /// </summary>
        public bool getSelectWifi(ref CWirelessNetwork selectWifi)
        {
            // Returns the network at the first marked row's index. When no row is marked,
            // selectWifi keeps the value the caller passed in.
            for (int index = 0; index < m_availWifiListTable.Count; index++)
            {
                //選択されていたら
                if (m_availWifiListTable[index].IsSelectItem)
                {
                    selectWifi = m_wifiAPArrNetWork[index];
                    return true;
                }
            }
            //選択されていなかったら
            return false;
        }

    }
}
