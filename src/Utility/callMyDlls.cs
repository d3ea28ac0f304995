/*
 * Sends an SSID and password to the device through the native SetApSetting export of
 * commandsender.dll at a fixed address, retrying until it returns 0 or the attempts run out.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;
using ScannerManagementServiceLibrary;


namespace WA10WifiSetupTool.Sources.Utility
{
    class CallMyDlls
    {
        /// <summary>
        /// The library is loaded on the first SetApSetting call, so a missing file surfaces as
        /// DllNotFoundException inside the try block of SetWifiInfo.
        /// </summary>
        const string m_dllPath = "commandsender.dll";
        CWrilteLog m_writelog;
        
        [DllImport(m_dllPath)]
        public static extern int SetApSetting([In]string ipaddress, [In]string request_data);

        public CallMyDlls()
        {
            m_writelog = new CWrilteLog();

        }

        public int SetWifiInfo(string ssid, string password)
        {
            int ret = 0;

            try
            {
                string ipaddress = "192.168.0.10";
                // Values are inserted as given: ssid "Lab" and password "pw1" give
                // "ssid=Lab&password=pw1".
                string request_data = string.Format("ssid={0}&password={1}", ssid, password);

                // Makes up to 30 attempts one second apart. The sleep follows every failure,
                // including the last one, so a fully failed round blocks the calling thread for
                // about 30 seconds.
                for (int i = 0; i < 30; ++i)
                {
                    ret = SetApSetting(ipaddress, request_data);
                    if (ret == 0)
                    {
                        break;
                    }
                    m_writelog.WRITELOG(GetType().Name, MethodBase.GetCurrentMethod().Name, " try count = " + i + ":SetApSetting res = " + ret, CEIINFO_LOGTYPE.CEIINFOLOG_DEBUG);
                    Thread.Sleep(1000);
                }

                // A second round runs only when the last attempt of the first round returned 10.
                // In it, i goes from 31 to 49, giving 19 more tries two seconds apart (about 38
                // seconds). The method returns the last result, which is 0 on success.
                if (ret == 10)
                {
                    for (int i = 31; i < 50; ++i)
                    {
                        ret = SetApSetting(ipaddress, request_data);
                        if (ret == 0)
                        {
                            break;
                        }
                        m_writelog.WRITELOG(GetType().Name, MethodBase.GetCurrentMethod().Name, " try count = " + i + ":SetApSetting res = " + ret, CEIINFO_LOGTYPE.CEIINFOLOG_DEBUG);
                        Thread.Sleep(2000);
                    }
                }
            }
            catch (DllNotFoundException)
            {
                // -1 marks the missing library; other exceptions are not caught here and reach the
                // caller.
                ret = -1;
                m_writelog.WRITELOG(this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "ERROR: commandsender.dll is not found.", CEIINFO_LOGTYPE.CEIINFOLOG_ERROR);
            }
            return ret;
        }
    }
}
