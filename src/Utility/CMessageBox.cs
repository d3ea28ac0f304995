/*
 * Turns a message kind into localized text and shows it in a WPF message box. Show asks
 * GetStringMSG for the text, takes the window title from the label_title_tool resource, and picks
 * the button set from MSGBOXTYPE, always with the information icon. It returns the button the user
 * pressed. GetStringMSG builds the text from application resources and adds the caller's subMsg
 * for the three kinds that use it.
 */
using System;
using System.Windows;

namespace WA10WifiSetupTool.Sources.Utility
{
    //------------------------------------------------------------------
    // MessageBox用クラス
    //--------------------------
    class CMessageBox
    {
        /// <summary>
        /// Each member selects one branch of GetStringMSG. Only MSG_WAR_CANNOTCONNECT_AUTO,
        /// MSG_ERROR_CANNOT_GETWIFI and MSG_SHOW_CURRENT_WIFI_INFO read the subMsg argument; the
        /// others ignore it.
        /// </summary>
        public enum MSGBOXSTRINGTYPE
        {
            MSG_CANCEL = 0,                                //「中断しますか？」
            MSG_WAR_CANNOTCONNECT_AUTO,                    //「接続できませんでした。
                                                           //　　　　WarウィルスソフトがWifiーの自動切断中です。」
            MSG_WAR_SELECT_WIFI_METHOD1,                   //「使用するネットワーク情報を """ + Profile_name + """ に変更しますか?
                                                           // ※変更後は、現在接続しているネットリーク：""" + g_connectedSSID + """ が切断されます。」
            MSG_ERROR_CANNOT_GETWIFI,                      //引数のメッセージを表示
            MSG_SHOW_CURRENT_WIFI_INFO,                    //現在PCに設定されているWifi設定情報　SSIDを表示
            MSG_WAR_NOSELECT_WIFI_FROMLIST,                //「SSID一覧から選択してください」
            MSG_WAR_NOSELECT_DEVICE,                       //「対象端末を選択してください」
            MSG_WAR_NONEPASSWORD,                          //「パスワードが未入力です。 \n 　　　入力してください。 "
            MSG_WAR_CANNOTCONNECTWIFI,                     //「SSID : """ + g_selectWifi_info.GetNetworkName()
                                                           // 　　　　 + """ への接続を試みましたが、接続出来ませんでした。"
            MSG_WAR_NOSELECT_WIFI_METHOLD,                 //「WiFi設定情報を選択してください。」
            MSG_WAR_NODOTNET452,
            MSG_UNKOWNERR                                  //「不明なエラー」
        }
        /// <summary>
        /// Each member maps one-to-one to the MessageBoxButton set used in Show.
        /// </summary>
        public enum MSGBOXTYPE
        {
            OK = 0,                                        //「OK」
            OK_CANCEL,                                     // 「OK」「Cancel」
            YES_NO,                                       //  「Yes」「No」
            YES_NO_CANCEL,                                //  「Yes」「No」「Cancel」
        }

        public MessageBoxResult Show(MSGBOXSTRINGTYPE textType, MSGBOXTYPE option, string subMsg = "")
        {
            //メッセージ
            string strMsg = GetStringMSG(textType, subMsg);

            // FindResource throws if the key is absent from the merged resource dictionaries, so
            // every key used in this class must exist in each language file.
            string strTitle = (string)App.Current.FindResource("label_title_tool");

            // This value is returned unchanged, with no box shown, if option is not one of the
            // four members, e.g. an int cast to MSGBOXTYPE.
            MessageBoxResult result = MessageBoxResult.Cancel;
            switch (option)
            {
                case MSGBOXTYPE.OK:
                    result = System.Windows.MessageBox.Show(strMsg, strTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                    break;
                case MSGBOXTYPE.OK_CANCEL:
                    result = System.Windows.MessageBox.Show(strMsg, strTitle, MessageBoxButton.OKCancel, MessageBoxImage.Information);
                    break;
                case MSGBOXTYPE.YES_NO:
                    result = System.Windows.MessageBox.Show(strMsg, strTitle, MessageBoxButton.YesNo, MessageBoxImage.Information);
                    break;
                case MSGBOXTYPE.YES_NO_CANCEL:
                    result = System.Windows.MessageBox.Show(strMsg, strTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
                    break;
            }
            return result;
        }

        private string GetStringMSG(MSGBOXSTRINGTYPE type, string subMsg)
        {
            // A kind without a branch leaves the text empty, and Show then displays an empty
            // message.
            string retStr = "";
            switch (type)
            {

                case MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECT_AUTO:
                    // The SSID is wrapped first and then placed where the resource text has the
                    // literal "{0}", so subMsg "Office" becomes "SSID: Office" in that spot.
                    // Replace, unlike string.Format, leaves any other braces in the resource text
                    // as they are.
                    string tmpSub = string.Format("SSID: {0}", subMsg);
                    retStr = (string)App.Current.FindResource("msgBox_war_cannotConnectAuto");
                    retStr = retStr.Replace("{0}", tmpSub);

                    break;

                case MSGBOXSTRINGTYPE.MSG_CANCEL:
                    // Two resource strings joined by a newline: the abort notice, then the
                    // confirmation question.
                    retStr = (string)App.Current.FindResource("msgBox_abort") + "\n" +
                             (string)App.Current.FindResource("msgBox_isItOk");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_SELECT_WIFI_METHOD1:

                    // Three resource strings, one per line, ending with the same confirmation
                    // question as MSG_CANCEL.
                    retStr = (string)App.Current.FindResource("label_setupWifiInfoSub1") + "\n" +
                    (string)App.Current.FindResource("msgBox_currentPCWarNeedMan") + "\n" +
                    (string)App.Current.FindResource("msgBox_isItOk");
                    break;

                case MSGBOXSTRINGTYPE.MSG_ERROR_CANNOT_GETWIFI:
                    // The caller's text is shown verbatim, with no resource lookup.
                    retStr = subMsg;
                    break;

                case MSGBOXSTRINGTYPE.MSG_SHOW_CURRENT_WIFI_INFO:
                    // Uses Windows line breaks and frames the SSID between two "--" lines under
                    // the resource heading.
                    retStr = (string)App.Current.FindResource("msgBox_currentPCWifiok") + "\r\n" + "--\r\n" +
                             "SSID :" + subMsg + "\r\n" +
                             "--\r\n";
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_WIFI_FROMLIST:
                    retStr = (string)App.Current.FindResource("msgBox_war_noSelectWifiFromList");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_DEVICE:
                    retStr = (string)App.Current.FindResource("msgBox_war_noSelectDevice");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_NONEPASSWORD:
                    retStr = (string)App.Current.FindResource("msgBox_war_nonePassWord");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_CANNOTCONNECTWIFI:
                    retStr = (string)App.Current.FindResource("msgBox_war_cannotConectWifi");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_NOSELECT_WIFI_METHOLD:
                    // Uses the label_setupWifiInfo label text as the message rather than a msgBox_
                    // key.
                    retStr = (string)App.Current.FindResource("label_setupWifiInfo");
                    break;
                case MSGBOXSTRINGTYPE.MSG_WAR_NODOTNET452:
                    retStr = (string)App.Current.FindResource("msgBox_war_installdotNet452");
                    break;
                case MSGBOXSTRINGTYPE.MSG_UNKOWNERR:
                    retStr = (string)App.Current.FindResource("msgBox_err_unknownErr");
                    break;

            }

            return retStr;

        }

    }
}
