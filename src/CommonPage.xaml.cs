using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using WA10WifiSetupTool.Sources.Utility;
using ScannerManagementServiceLibrary;
using System.IO;
using System.Threading.Tasks;
using NativeWifi;

namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// CommonPage.xaml の相互作用ロジック
    /// </summary>
    public partial class CommonPage : Page
    {
        private List<CWirelessNetwork> m_setupDeviceList = new List<CWirelessNetwork>();
        private CWirelessNetwork m_setupWifiInfo = new CWirelessNetwork();
        private CWirelessNetwork m_currentConnectNW = new CWirelessNetwork();
        private NavigationService m_childPage_navi;
        private DetectWA10Page m_pDectectDev = new DetectWA10Page();
        private SelectWifiMethodPage m_pWifiMethod = new SelectWifiMethodPage();
        private InputSecurityKeyPage m_pInputSecKey = new InputSecurityKeyPage();
        private InputOtherWifiPage m_pInputOtherWifi = new InputOtherWifiPage();
        private DetectAvailWifiAPPage m_pAvailWifiList = new DetectAvailWifiAPPage();
        CWrilteLog m_writelog = new CWrilteLog();

        // 子Pageの管理用(親Pageにあたる)
        private enum ECHILDPAGE_TRANS {
            PREPARATION = 0,            //準備画面
            DETECTDEVICE,               //検出運転画面
            WIFIMETHOD,                 //接続先選択画面
            AVAILWIFI,                  //接続先リスト画面
            INPUTSECCURITYKEY,          //セキュリティキー入力画面
            INPUTOTHERWIFI,             //接続先情報入力画面
            SETTINGUP,                  //設定中画面
            SETUPRESULT,                //設定結果画面
        };
        private ECHILDPAGE_TRANS m_currentPage;

        public CommonPage()
        {
            InitializeComponent();

            this.m_childPage_navi = CommonFrame.NavigationService;

            PreparationPage pNexPage = new PreparationPage();

            m_currentPage = ECHILDPAGE_TRANS.PREPARATION;
            this.m_childPage_navi.Navigate(pNexPage);

            updateBackgroundBase();
        }

        #region RoutedEvent_UIOpration
        // 終了Button
        private void btn_abort_Click(object sender, RoutedEventArgs e) {

            // 終了Message BOXを表示し、はいの場合初期ページへ遷移
            CMessageBox mBox = new CMessageBox();
            if (mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_CANCEL, CMessageBox.MSGBOXTYPE.YES_NO) == MessageBoxResult.Yes) {
                StartPage pStartPage = new StartPage(StartPage.getProductType.Id);
                this.NavigationService.Navigate(pStartPage);
            }

        }

        // 戻るButton
        private void btn_back_Click(object sender, RoutedEventArgs e) {

            try {

                // 戻り処理
                switch (m_currentPage) {
                    case ECHILDPAGE_TRANS.PREPARATION:      // 準備->初期画面
                        m_currentPage = ECHILDPAGE_TRANS.PREPARATION;
                        StartPage pStartPage = new StartPage(StartPage.getProductType.Id);
                        this.NavigationService.Navigate(pStartPage);
                        break;
                    case ECHILDPAGE_TRANS.DETECTDEVICE:     // 検出->準備画面
                        m_currentPage = ECHILDPAGE_TRANS.PREPARATION;
                        updateBackgroundBase();
                        PreparationPage pPreparation = new PreparationPage();
                        m_childPage_navi.Navigate(pPreparation);
                        break;
                    case ECHILDPAGE_TRANS.WIFIMETHOD:       // 接続先選択->検出画面
                        m_currentPage = ECHILDPAGE_TRANS.DETECTDEVICE;
                        updateBackgroundBase();
                        m_childPage_navi.Navigate(m_pDectectDev);
                        break;
                    case ECHILDPAGE_TRANS.AVAILWIFI:        // 接続先一覧->接続先選択画面
                        m_currentPage = ECHILDPAGE_TRANS.WIFIMETHOD;
                        updateBackgroundBase();
                        m_childPage_navi.Navigate(m_pWifiMethod);
                        break;
                    case ECHILDPAGE_TRANS.INPUTSECCURITYKEY:    // セキュリティキー入力->接続先一覧
                        m_currentPage = ECHILDPAGE_TRANS.AVAILWIFI;
                        updateBackgroundBase();
                        m_childPage_navi.Navigate(m_pAvailWifiList);
                        break;
                    case ECHILDPAGE_TRANS.INPUTOTHERWIFI:   // 接続先情報入力->接続先選択
                        m_currentPage = ECHILDPAGE_TRANS.WIFIMETHOD;
                        updateBackgroundBase();
                        m_childPage_navi.Navigate(m_pWifiMethod);
                        break;
                }

            }
            catch (System.ComponentModel.Win32Exception ex) {
                m_writelog.WRITELOG(this.GetType().Name,
                            (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                            "btn_back_Click: " + ex.ToString(),
                            CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
            }
        }

        // 次へButton
        private void btn_next_Click(object sender, RoutedEventArgs e) {

            try {

                // 次へ処理
                switch (m_currentPage) {
                    case ECHILDPAGE_TRANS.PREPARATION:      // 準備->検出画面
                        m_pDectectDev.updateDeviceAPList();
                        m_currentPage = ECHILDPAGE_TRANS.DETECTDEVICE;
                        updateBackgroundBase();
                        m_childPage_navi.Navigate(m_pDectectDev);
                        break;
                    case ECHILDPAGE_TRANS.DETECTDEVICE:     // 検出->接続先選択画面
                        if (m_pDectectDev.getSelectDevice(ref m_setupDeviceList)) {
                            m_currentPage = ECHILDPAGE_TRANS.WIFIMETHOD;
                            updateBackgroundBase();
                            m_pWifiMethod.updateSelecWifiInfoMethod(false, ref m_currentConnectNW);
                            m_childPage_navi.Navigate(m_pWifiMethod);
                        }
                        else {
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_DEVICE, CMessageBox.MSGBOXTYPE.OK);
                        }
                        break;
                    case ECHILDPAGE_TRANS.WIFIMETHOD:       // 接続先選択->(一覧/入力/設定中)画面
                        int iSelectWifiInfoMethod = m_pWifiMethod.getSelecWifiInfoMethod();
                        if (iSelectWifiInfoMethod == (int)EWIFIMETHOD.CURCONNECTWIFI) {   // Wifiフォルダなので、設定中へ
                            this.m_setupWifiInfo = m_pWifiMethod.getCurrentWifiInfo();
                            setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                        }
                        else if (iSelectWifiInfoMethod == (int)EWIFIMETHOD.LISTWIFI) { // Wifiリスト画面へ
                            try {
                                m_pAvailWifiList.updateWifiList();
                                m_currentPage = ECHILDPAGE_TRANS.AVAILWIFI;
                                updateBackgroundBase();
                                m_childPage_navi.Navigate(m_pAvailWifiList);
                            }
                            catch (System.ComponentModel.Win32Exception cwle)
                            {
                                m_writelog.WRITELOG(this.GetType().Name,
                                                    (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                                    cwle.ToString(),
                                                    CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                                CMessageBox mBox = new CMessageBox();
                                mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_ERROR_CANNOT_GETWIFI, CMessageBox.MSGBOXTYPE.OK,
                                    cwle.Message);
                            }
                        }
                        else if (iSelectWifiInfoMethod == (int)EWIFIMETHOD.INPUTOTHER) { // Wifiテキスト入力画面へ
                            m_currentPage = ECHILDPAGE_TRANS.INPUTOTHERWIFI;
                            updateBackgroundBase();
                            m_childPage_navi.Navigate(m_pInputOtherWifi);
                        }
                        else {  // 何もえらばれてない
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_WIFI_METHOLD, CMessageBox.MSGBOXTYPE.OK);
                        }
                        break;
                    case ECHILDPAGE_TRANS.AVAILWIFI:        // 接続先一覧->(設定中/入力)画面
                        if (this.m_pAvailWifiList.getSelectWifi(ref this.m_setupWifiInfo)) {
                            // セキュリティがある場合は、セキュリティキー入力画面
                            if (m_setupWifiInfo.IsPasswordRequired())
                            {
                                m_currentPage = ECHILDPAGE_TRANS.INPUTSECCURITYKEY;
                                updateBackgroundBase();
                                m_childPage_navi.Navigate(m_pInputSecKey);
                                m_pInputSecKey.setSecurityKeyLength(m_setupWifiInfo.PasswordRequiredLeng());
                            }
                            else {
                                // どこにつないでいるかとっておく
                                SetCurrentConnectNetWork();
                                // テスト接続を行い、成功ならつなぎなおし
                                if (testConnectWifiAP(this.m_setupWifiInfo))
                                {
                                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                                }
                                else {
                                    CMessageBox mBox = new CMessageBox();
                                    mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECTWIFI, CMessageBox.MSGBOXTYPE.OK);
                                    reConnectWifi();
                                }
                            }
                        }
                        else
                        { // Wifi指定ない場合は、エラー
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_WIFI_FROMLIST, CMessageBox.MSGBOXTYPE.OK);
                        }
                        break;
                    case ECHILDPAGE_TRANS.INPUTSECCURITYKEY:    // セキュリティキー入力->設定中画面
                        string password = "";
                        if (this.m_pInputSecKey.getSecurityKey(ref password)) {
                            // 入力した場合はそのキーを保管
                            m_setupWifiInfo.SetPassword(password);
                        }
                        else {
                            // 入力してない場合は、パスワード無しの網掛けアイコンのままでいく
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_NONEPASSWORD, CMessageBox.MSGBOXTYPE.OK);
                        }
                        // どこにつないでいるかとっておく
                        SetCurrentConnectNetWork();
                        // テスト接続を行い、成功ならつなぎなおし
                        if (testConnectWifiAP(this.m_setupWifiInfo))
                        {
                            setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                        }
                        else {
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECTWIFI, CMessageBox.MSGBOXTYPE.OK);
                            reConnectWifi();
                        }
                        break;
                    case ECHILDPAGE_TRANS.INPUTOTHERWIFI:      // 接続先情報入力->設定中画面
                        if (!SetupByInputWifi()) {
                            CMessageBox mBox = new CMessageBox();
                            mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECTWIFI, CMessageBox.MSGBOXTYPE.OK);
                            reConnectWifi();
                        }
                        break;
                }

            }
            catch (System.ComponentModel.Win32Exception ex) {
                m_writelog.WRITELOG(this.GetType().Name,
                            (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                            "btn_next_Click: " + ex.ToString(),
                            CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
            }
        }

        // 完了Button
        private void btn_finish_Click(object sender, RoutedEventArgs e) {
            // 現在描画しているWindowを開放
            App.Current.Shutdown();
        }

        // 最初の画面に戻る
        private void btn_returnMainScreen_Click(object sender, RoutedEventArgs e)
        {
            StartPage pStartPage = new StartPage(StartPage.getProductType.Id);
            this.NavigationService.Navigate(pStartPage);
        }
        #endregion

        #region PagePrivate
        // 共通部分のデザイン等を親Pageの内容に沿って更新
        private void updateBackgroundBase() {

            label_list_prep.Foreground = System.Windows.Media.Brushes.White;
            label_list_detectDevice.Foreground = System.Windows.Media.Brushes.White;
            label_list_setting.Foreground = System.Windows.Media.Brushes.White;
            label_list_settingRes.Foreground = System.Windows.Media.Brushes.White;

            // ボタン表示デフォルト
            this.btn_abort.Visibility = Visibility.Visible;
            this.btn_back.Visibility = Visibility.Visible;
            this.btn_next.Visibility = Visibility.Visible;

            // 表示基本デザイン切り替え保護的な奴
            switch (m_currentPage) {
                case ECHILDPAGE_TRANS.PREPARATION:      // 準備画面
                    this.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/WifiConnectionTool;component/Images/AppMainBase_1.png", UriKind.Absolute)));
                    label_list_prep.Foreground = System.Windows.Media.Brushes.Black;
                    this.btn_back.Visibility = Visibility.Hidden;

                    break;
                case ECHILDPAGE_TRANS.DETECTDEVICE:     // 検出運転画面
                    this.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/WifiConnectionTool;component/Images/AppMainBase_2.png", UriKind.Absolute)));
                    label_list_detectDevice.Foreground = System.Windows.Media.Brushes.Black;

                    break;
                case ECHILDPAGE_TRANS.WIFIMETHOD:       // 接続先選択画面
                case ECHILDPAGE_TRANS.AVAILWIFI:        // 接続先リスト
                case ECHILDPAGE_TRANS.INPUTSECCURITYKEY:// セキュリティキー入力
                case ECHILDPAGE_TRANS.INPUTOTHERWIFI:   // 接続先情報入力
                    this.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/WifiConnectionTool;component/Images/AppMainBase_3.png", UriKind.Absolute)));
                    label_list_setting.Foreground = System.Windows.Media.Brushes.Black;
                    break;
                case ECHILDPAGE_TRANS.SETTINGUP:        // 設定中画面
                    this.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/WifiConnectionTool;component/Images/AppMainBase_3.png", UriKind.Absolute)));
                    label_list_setting.Foreground = System.Windows.Media.Brushes.Black;
                    // ボタン操作無効化状態
                    this.btn_abort.Visibility = Visibility.Hidden;
                    this.btn_back.Visibility = Visibility.Hidden;
                    this.btn_next.Visibility = Visibility.Hidden;
                    break;
                case ECHILDPAGE_TRANS.SETUPRESULT:      // 設定結果画面
                    this.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/WifiConnectionTool;component/Images/AppMainBase_4.png", UriKind.Absolute)));
                    label_list_settingRes.Foreground = System.Windows.Media.Brushes.Black;

                    this.btn_abort.Visibility = Visibility.Hidden;
                    this.btn_back.Visibility = Visibility.Hidden;
                    this.btn_next.Visibility = Visibility.Hidden;

                    this.btn_finish.Visibility = Visibility.Visible;
                    this.btn_returnMainScreen.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        // 接続前のWifiへ再接続
        private void reConnectWifi() {

            CWirelessNetworkManager lm_networkmgr = new CWirelessNetworkManager();

            try {
                // どこにつないでいるか分かる場合は、そこへ接続
                // どこにもいない場合は、切断だけしておく
                if (m_currentConnectNW != null) {
                    try {
                        lm_networkmgr.ConnectNetwork(m_currentConnectNW);
                    }
                    catch (System.ComponentModel.Win32Exception cwle) {
                        m_writelog.WRITELOG(this.GetType().Name,
                                            (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                            cwle.ToString(),
                                            CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                        lm_networkmgr.ConnectNetworkAuto(m_currentConnectNW);
                    }
                }
                else {
                    lm_networkmgr.DisconnectCurrentNetwork();
                }
            }
            catch (System.ComponentModel.Win32Exception cwle)
            {
                m_writelog.WRITELOG(this.GetType().Name,
                                    (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                    cwle.ToString(),
                                    CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                CMessageBox mBox = new CMessageBox();
                mBox.Show(CMessageBox.MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECT_AUTO, CMessageBox.MSGBOXTYPE.OK,
                    m_currentConnectNW?.GetNetworkName());
            }
        }

        // テキスト入力での該当APに設定する
        private bool SetupByInputWifi() {
            // 今どこにつないでいるかをみておく
            SetCurrentConnectNetWork();

            m_pInputOtherWifi.getInputWifiInfo(ref this.m_setupWifiInfo, false);

            // どこのAPに設定するかのメッセージを作る
            string connectTargetWA10ap_Mess = String.Format("input wifi info: ({0}:{1}:****)", m_setupWifiInfo.GetNetworkName(), m_setupWifiInfo.GetAuthMethodString());
            m_writelog.WRITELOG(this.GetType().Name,
                                (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                "btn_next_Click: " + connectTargetWA10ap_Mess,
                                CEIINFO_LOGTYPE.CEIINFOLOG_DEBUG);

            if (m_setupWifiInfo.GetAuthMethod() == (int)Wlan.Dot11AuthAlgorithm.IEEE80211_Open) {
                if (testConnectWifiAP(this.m_setupWifiInfo)) {
                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                // 暗号化方式を切り替えて接続を試す
                m_setupWifiInfo.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.CCMP);
                if (testConnectWifiAP(this.m_setupWifiInfo)) {
                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                    return true;
                }

                m_setupWifiInfo.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.TKIP);
                if (testConnectWifiAP(this.m_setupWifiInfo)) {
                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                    return true;
                }

                // それでもダメな場合は、Changeしてるから、もう一度取り直し
                m_pInputOtherWifi.getInputWifiInfo(ref this.m_setupWifiInfo, true);
                // どこのAPに設定するかのメッセージを作る
                connectTargetWA10ap_Mess = String.Format("input wifi info: ({0}:{1}:****)", m_setupWifiInfo.GetNetworkName(), m_setupWifiInfo.GetAuthMethodString());
                m_writelog.WRITELOG(this.GetType().Name,
                                    (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                    "btn_next_Click: " + connectTargetWA10ap_Mess,
                                    CEIINFO_LOGTYPE.CEIINFOLOG_DEBUG);

                // 取り直した情報で、もう一度暗号化方式を切り替えて試す
                m_setupWifiInfo.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.CCMP);
                if (testConnectWifiAP(this.m_setupWifiInfo)) {
                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                    return true;
                }

                m_setupWifiInfo.SetEncryptionMethod((int)Wlan.Dot11CipherAlgorithm.TKIP);
                if (testConnectWifiAP(this.m_setupWifiInfo)) {
                    setupWifiToDevice(m_setupDeviceList, m_setupWifiInfo);
                    return true;
                }

                return false;
            }
        }

        // どのAPに繋がるか見ておく
        private void SetCurrentConnectNetWork() {
            CWirelessNetworkManager networkmgr = new CWirelessNetworkManager();
            try {
                // 今どこにつないでいるかをみておく
                networkmgr.GetCurrentConnectedNetwork(ref m_currentConnectNW);
            }
            catch (System.ComponentModel.Win32Exception cwle) {
                m_writelog.WRITELOG(this.GetType().Name,
                                    (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                    cwle.ToString(),
                                    CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                m_currentConnectNW = null;
            }
        }

        // Wifiへの接続確認メソッド
        private bool testConnectWifiAP(CWirelessNetwork setupWifiInfo) {
            bool bResult = true;
            CWirelessNetworkManager networkmgr = new CWirelessNetworkManager();
            try {
                networkmgr.ConnectNetwork(setupWifiInfo);
            }
            catch (System.ComponentModel.Win32Exception cwle) {
                m_writelog.WRITELOG(this.GetType().Name,
                                    (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                    cwle.ToString(),
                                    CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                bResult = false;
            }

            return bResult;
        }

        // WA10のセキュリティを取得
        private string getSecurityKeyOfWA10APMode(string ssid) {

            // 製品種別取得     GetProductKeyById
            cProduct a_currentPro = StartPage.getProductType;

            // WAのK値
            long lm_PasswdPlusData = cProduct.GetProductKeyById(a_currentPro.Id);

            string SecurityKey = "";
            //SSIDのなかに含まれてるパスワード決定要素を取得し、10進数に変換
            if (ssid.Length == 10) {
                //製品形式により取得位置を変更
                string ssidPassStringNum = ssid.Substring(4, 6);
                if (a_currentPro.Id == cProduct.PRODUCT_TYPE.DR_S150)
                {
                    ssidPassStringNum = ssid.Substring(3, 7);
                }


                int ssidPassNum = 0;
                if (!Int32.TryParse(ssidPassStringNum, out ssidPassNum)) {
                    m_writelog.WRITELOG(this.GetType().Name, (System.Reflection.MethodInfo.GetCurrentMethod().Name), "WA10 pass wrong: ssid=" + ssidPassStringNum, CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                    throw new System.ComponentModel.Win32Exception((string)App.Current.FindResource("msgBox_err_unknownErr"));
                }

                // K値を足して、8桁の文字列に置換
                long PasswdNum = lm_PasswdPlusData + ssidPassNum;
                SecurityKey = string.Format("{0:D8}", PasswdNum);
            }
            else {
                m_writelog.WRITELOG(this.GetType().Name, (System.Reflection.MethodInfo.GetCurrentMethod().Name), "wrong ssid: ssid.Length = " + ssid.Length, CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                throw new System.ComponentModel.Win32Exception((string)App.Current.FindResource("msgBox_err_unknownErr"));
            }
            return SecurityKey;
        }

        // Wifiの情報が作成されるini fileのパスを作る
        private string getIniFilePath() {
            string tmpFilePath = "";
            try {
                string AppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (!AppDataFolder.EndsWith(@"\")) {
                    AppDataFolder += @"\";
                }
                tmpFilePath = AppDataFolder + @"Selnevel Electronics\Scanner drivers\NetworkDriver\" + @"192.168.0.10.ini";
            }
            catch {
            }
            return tmpFilePath;
        }

        // デバイスにWifi情報を設定する処理
        private async void setupWifiToDevice(List<CWirelessNetwork> deviceList, CWirelessNetwork setupWifiInfo) {
            m_currentPage = ECHILDPAGE_TRANS.SETTINGUP;
            updateBackgroundBase();
            SettingUpPage pSettingUpPage = new SettingUpPage();
            m_childPage_navi.Navigate(pSettingUpPage);
            pSettingUpPage.StartNowProcessingAnimation(deviceList.Count);

            System.ComponentModel.Win32Exception[] deviceSetupRes = new System.ComponentModel.Win32Exception[deviceList.Count];
            for (int i = 0; i < deviceList.Count; i++) {
                pSettingUpPage.updateCurrentProcessDev(deviceList[i].GetNetworkName(), i);
                System.ComponentModel.Win32Exception val = null;
                // 別スレッドで、Wifiの設定をしてWA10の設定がおわったかどうかのPINGのみ行う
                await Task.Run(() =>
                {
                    try {

                        // WA10のセキュリティ情報をとる
                        String WA10security = getSecurityKeyOfWA10APMode(deviceList[i].GetNetworkName());
                        deviceList[i].SetPassword(WA10security);

                        // WA10に接続し直し、WA10のIFに接続情報を送る
                        CWirelessNetworkManager lm_networkmgr = new CWirelessNetworkManager();
                        lm_networkmgr.ConnectNetwork(deviceList[i]);
                        CallMyDlls call = new CallMyDlls();
                        int res = call.SetWifiInfo(setupWifiInfo.GetNetworkName(), setupWifiInfo.GetPassword());
                        lm_networkmgr.DisconnectCurrentNetwork();

                        // 設定失敗したらエラーメッセージを上げる
                        if (res != 0) {
                            m_writelog.WRITELOG(this.GetType().Name, (System.Reflection.MethodInfo.GetCurrentMethod().Name), "SetApSetting res = " + res, CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                            string mes_i = (string)App.Current.FindResource("msgBox_err_unknownErr") + "(" + res + "). ";
                            if (res == 10) {
                                mes_i += (string)App.Current.FindResource("msgBox_war_constIP");
                            }
                            throw new System.ComponentModel.Win32Exception(mes_i);
                        }

                    }
                    catch (System.ComponentModel.Win32Exception cwle) {
                        val = cwle;
                    }
                });

                // 設定成否を保存しておく
                deviceSetupRes[i] = val;

                // カギファイルを削除
                try {
                    File.Delete(getIniFilePath());
                }
                catch {
                }
            }

            // PC接続先に一応戻しておく
            await Task.Run(() =>
            {
                try {
                    // 設定中であればもどしておく
                    if (m_currentConnectNW != null) {
                        reConnectWifi();
                    }
                    else {
                        CWirelessNetworkManager lm_networkmgr = new CWirelessNetworkManager();
                        lm_networkmgr.DisconnectCurrentNetwork();
                    }

                    // IFを再起動
                    CWirelessNetworkManager lm_networkmgr2 = new CWirelessNetworkManager();
                    lm_networkmgr2.restartWirelessAdapter();
                }
                catch (System.ComponentModel.Win32Exception cwle)
                {
                    m_writelog.WRITELOG(this.GetType().Name,
                                                                (System.Reflection.MethodInfo.GetCurrentMethod().Name),
                                                                cwle.ToString(),
                                                                CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
                }
            });

            pSettingUpPage.StopNowProcessingAnimation();

            // Buttonの表示状態を切り替えておく
            this.btn_next.Visibility = Visibility.Hidden;
            this.btn_finish.Visibility = Visibility.Visible;
            this.btn_returnMainScreen.Visibility = Visibility.Visible;

            // UI更新表示
            m_currentPage = ECHILDPAGE_TRANS.SETUPRESULT;
            updateBackgroundBase();
            SetupResultPage pResultpage = new SetupResultPage();
            pResultpage.UpdateSetupResultScreen(deviceList, deviceSetupRes);
            m_childPage_navi.Navigate(pResultpage);
        }
        #endregion       
    }
}
