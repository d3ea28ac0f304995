/*
 * Shows the start page where the user picks one of four products in a combo box and then moves on
 * to the next page. The constructor fills the list from m_ArrProductType and selects the entry
 * whose index equals the enum value passed in. The selection handler stores the chosen item in the
 * static m_product and fills the two orientation labels from application resources. Other code
 * reads the choice through the static getProductType, so it holds the last selection made on any
 * StartPage instance. cProduct maps each product enum value to a display name, a numeric key and
 * an SSID prefix, and maps a display name back to the enum value.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Navigation;
using ScannerManagementServiceLibrary;
using System.IO;
using WA10WifiSetupTool.Sources.Utility;
using System.Windows.Interop;

namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// Interaction logic for StartPage.xaml
    /// </summary>
    public partial class StartPage : Page
    {
        /// <summary>
        /// Order matters: the constructor uses the enum value as an index into the list built from
        /// this array, so entry i must be the enum member whose value is i (WA10=0, DR_S150=1,
        /// DR_S130=2, R50=3).
        /// </summary>
        public readonly cProduct.PRODUCT_TYPE[] m_ArrProductType =
        {
            cProduct.PRODUCT_TYPE.WA10,
            cProduct.PRODUCT_TYPE.DR_S150,
            cProduct.PRODUCT_TYPE.DR_S130,
            cProduct.PRODUCT_TYPE.R50
        };
        /// <summary>
        /// Bound as the combo box's ItemsSource; each item carries the enum Id and the display name
        /// from cProduct.GetNameById.
        /// </summary>
        ObservableCollection<cProduct> m_productList = new ObservableCollection<cProduct>();
        /// <summary>
        /// Static so that getProductType returns the current choice without a page reference; it is
        /// shared by every StartPage instance.
        /// </summary>
        private static cProduct m_product;
        /// <summary>
        /// Used both to find the log settings library's path and to open its settings dialog.
        /// </summary>
        CeiInfoLog m_LogInfo = new CeiInfoLog();

        CWrilteLog m_writelog = new CWrilteLog();

        public StartPage(cProduct.PRODUCT_TYPE SetDevice)
        {
            InitializeComponent();

            for (int i = 0; i < m_ArrProductType.Length; ++i)
            {
                m_productList.Add(new cProduct() { Id = m_ArrProductType[i], Name = cProduct.GetNameById(m_ArrProductType[i]) });
            }
            // ItemsSource is set before SelectedIndex so that the index refers to an already
            // filled list.
            CombProductList.ItemsSource = m_productList;
            // Set first from the argument. If SelectionChanged is raised for the selection below,
            // its handler replaces this with the matching list item.
            m_product = new cProduct() { Id = SetDevice, Name = cProduct.GetNameById(SetDevice) };
            // Example: SetDevice DR_S130 (value 2) selects the third item, "DR-S130".
            CombProductList.SelectedIndex = (int)SetDevice;

            // Log設定メニューの表示/非表示を設定する
            if (File.Exists(m_LogInfo.ceiInfoLogDllPath()) == false)
            {
                // Log設定メニューを非表示にする
                menuItem_Preferences.Visibility = Visibility.Collapsed;
            }

        }

        public static cProduct getProductType
        {
            get { return m_product; }
        }


        /// <summary>
        /// Navigates to CommonPage. A Win32Exception is logged with its full text, while any other
        /// exception is logged only with the method prefix, and the start page stays shown in both
        /// cases.
        /// </summary>
        private void btn_main_start_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CommonPage page = new CommonPage();
                this.NavigationService.Navigate(page);
            }
            catch (Win32Exception ex)
            {
                m_writelog.WRITELOG(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "btn_main_start_Click: " + ex.ToString(), CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                return;
            }
            catch (Exception)
            {
                m_writelog.WRITELOG(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "btn_main_start_Click: " , CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                return;
            }
        }

        private void btn_close_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not just this page.
            App.Current.Shutdown();
        }

        private void CombProductList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is the cProduct object held in m_productList, so m_product becomes
            // that same instance.
            m_product = (cProduct)CombProductList.SelectedItem;

            switch (m_product.Id)
            {
                case cProduct.PRODUCT_TYPE.WA10:
                    {
                        // WA10 has its own pair of resource strings with no placeholder.
                        label_main_orientation1.Text = (string)App.Current.FindResource("label_startWA10Orient1");
                        label_main_orientation2.Text = (string)App.Current.FindResource("label_startWA10Orient2");
                    }
                    break;
                case cProduct.PRODUCT_TYPE.DR_S150:
                case cProduct.PRODUCT_TYPE.DR_S130:
                case cProduct.PRODUCT_TYPE.R50:
                    {
                        // The other products share one pair of resource strings in which "%s" is
                        // replaced by the display name; for R50, "%s" becomes "R50".
                        string tmpStr = (string)App.Current.FindResource("label_startOrient1");
                        label_main_orientation1.Text = tmpStr.Replace("%s", m_product.Name);
                        tmpStr = (string)App.Current.FindResource("label_startOrient2");
                        label_main_orientation2.Text = tmpStr.Replace("%s", m_product.Name);
                    }
                    break;

            }
        }

        private void menuItem_VersionInfo_Click(object sender, RoutedEventArgs e)
        {
            // 著作権情報の表示
            AssemblyCopyrightAttribute copyrightAttr = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCopyrightAttribute));
            Console.WriteLine(copyrightAttr.Copyright);

            //バージョン情報を取得する
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            string strSub1 = (string)App.Current.FindResource("label_title_tool");
            string strMsg = strSub1 + " Version: " + ver.ProductVersion + "\n\n" + copyrightAttr.Copyright;

            string strTitle = (string)App.Current.FindResource("menuItem_VersionInfo");
            System.Windows.MessageBox.Show(strMsg, strTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }
        private void menuItem_LogSettings_Click(object sender, RoutedEventArgs e)
        {
            // The cast to ushort below keeps only the low 16 bits of the LCID.
            int culture = System.Threading.Thread.CurrentThread.CurrentCulture.LCID;

            // 実行アセンブリから、モジュールを取得
            System.Reflection.Module module = System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0];
            // 自身のWindowの、ハンドルを取得する
            IntPtr currentHandle = ((HwndSource)PresentationSource.FromVisual(this)).Handle;

            // The dialog gets the module's instance handle, the native handle of the window
            // hosting this page (taken from its HwndSource), and the culture LCID cut to 16 bits.
            m_LogInfo.ShowDialog(Marshal.GetHINSTANCE(module), currentHandle, (ushort)culture);
        }
    }

    /// <summary>
    /// Holds one product's enum Id and display name. Its static methods translate the enum into a
    /// name, a numeric key and an SSID prefix, and fall back to the WA10 values for any enum value
    /// they don't list, such as NOTYPE.
    /// </summary>
    public class cProduct
    {
        public enum PRODUCT_TYPE
        {
            WA10,
            DR_S150,
            DR_S130,
            R50,
            /// <summary>
            /// Value 100 lies outside 0 to 3, so it never matches a list index; GetIdByName returns
            /// it for unknown names.
            /// </summary>
            NOTYPE = 100
        }

        public const string WA10 = "WA10";
        public const string DR_S150 = "DR-S150";
        public const string DR_S130 = "DR-S130";
        public const string R50 = "R50";

        public static string GetNameById(cProduct.PRODUCT_TYPE id)
        {
            // Starts as the WA10 name, so NOTYPE or any other unlisted value yields "WA10".
            string retStr = WA10;
            switch (id)
            {
                case cProduct.PRODUCT_TYPE.WA10: { retStr = cProduct.WA10; } break;
                case cProduct.PRODUCT_TYPE.DR_S150: { retStr = cProduct.DR_S150; } break;
                case cProduct.PRODUCT_TYPE.DR_S130: { retStr = cProduct.DR_S130; } break;
                case cProduct.PRODUCT_TYPE.R50: { retStr = cProduct.R50; } break;
            }

            return retStr;
        }
        public static long GetProductKeyById(cProduct.PRODUCT_TYPE id)
        {
            // The default equals the WA10 key, so unlisted values such as NOTYPE return it.
            long retval = 6830020;
            switch (id)
            {
                case cProduct.PRODUCT_TYPE.WA10: { retval = 6830020; } break;
                case cProduct.PRODUCT_TYPE.DR_S150: { retval = 6130150; } break;
                case cProduct.PRODUCT_TYPE.DR_S130: { retval = 6130220; } break;
                case cProduct.PRODUCT_TYPE.R50: { retval = 6130210; } break;
            }

            return retval;
        }

        public static string GetFirstKeyofSSID(cProduct.PRODUCT_TYPE id)
        {
            // WA10 returns its own name as the prefix, and the other products return
            // three-character prefixes; unlisted values fall back to "WA10".
            string retval = WA10;
            switch (id)
            {
                case cProduct.PRODUCT_TYPE.WA10: { retval = WA10; } break;
                case cProduct.PRODUCT_TYPE.DR_S150: { retval = "D06"; } break;
                case cProduct.PRODUCT_TYPE.DR_S130: { retval = "D15"; } break;
                case cProduct.PRODUCT_TYPE.R50: { retval = "D14"; } break;
            }

            return retval;
        }
        public static cProduct.PRODUCT_TYPE GetIdByName(string name)
        {
            // This is the inverse of GetNameById. An exact, case-sensitive match of a display name
            // gives its enum value, e.g. "DR-S150" gives DR_S150. Any other string, including
            // null, matches no case and leaves NOTYPE.
            cProduct.PRODUCT_TYPE typeId = cProduct.PRODUCT_TYPE.NOTYPE;
            switch (name)
            {
                case WA10: { typeId = cProduct.PRODUCT_TYPE.WA10; } break;
                case DR_S150: { typeId = cProduct.PRODUCT_TYPE.DR_S150; } break;
                case DR_S130: { typeId = cProduct.PRODUCT_TYPE.DR_S130; } break;
                case R50: { typeId = cProduct.PRODUCT_TYPE.R50; } break;
            }
            return typeId;
        }

        public PRODUCT_TYPE Id { get; set; }
        public string Name { get; set; }
    }
}
