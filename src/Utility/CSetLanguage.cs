/*
 * Chooses the UI language and an image folder name from the current thread's culture. Both methods
 * switch on the LCID of the culture's parent, the neutral culture; for example, German de-DE gives
 * 7. They look at the specific LCID only to tell the two Chinese scripts apart. SetLanguage turns
 * the chosen code into a resource dictionary path and merges that dictionary into the
 * application's resources, where FindResource calls elsewhere pick up the strings.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Threading;

namespace WA10WifiSetupTool.Sources.Utility
{
    public class CSetLanguage
    {

        private  string getCultureOS()
        {
            // Unlisted languages fall back to "en-us".
            string retCulture = "en-us";
            //次のように取得した場合，現在の文化圏のカルチャ名が表示される
            System.Globalization.CultureInfo ci =
                System.Threading.Thread.CurrentThread.CurrentCulture;
            int LCID = ci.Parent.LCID;               //使用しているロケールID
            int lcidW = ci.LCID;
            switch (LCID)
            {
                case 9:   retCulture =  "en-us"; break;
                case 7:   retCulture =  "de"; break;
                case 10:   retCulture =  "es"; break;
                case 12:   retCulture =  "fr"; break;
                case 16:   retCulture =  "it";break; 
                case 17:   retCulture =  "ja-jp"; break;
                case 19:   retCulture =  "nl"; break;
                case 18:   retCulture =  "ko"; break;
                case 25:   retCulture =  "ru"; break;
                // Traditional Chinese has parent LCID 0x7C04 and Simplified Chinese has 4. Among
                // these, only zh-TW (0x0404) and zh-MO (0x1404) give "zh-tw"; any other Chinese
                // culture gives "zh-cn".
                case 0x7C04: case 4:
                    {
                        switch (lcidW)
                        {
                            case 0x0404:
                            case 0x1404:
                                retCulture =  "zh-tw";
                                break;
                            default:
                                retCulture =  "zh-cn";
                                break;
                        }
                    }
                    break;
                case 30:   retCulture =  "th"; break;
                case 42:   retCulture =  "vi"; break;
                // All Portuguese cultures, including pt-PT, map to "pt-br".
                case 22:   retCulture =  "pt-br"; break;
                case 31:   retCulture =  "tr";  break;
                default:                          break;
            }
            return retCulture;
        }
        public void SetLanguage()
        {
            //OSの言語取得
            string sysLenguage = getCultureOS();
            //OSの言語に対応するリソースディクショナリーをセットする
            ResourceDictionary rd = new ResourceDictionary();
            // Example: a ja-JP culture gives "Resources/StringResource.ja-jp.xaml". The relative
            // URI is resolved against the application, so every code getCultureOS can return needs
            // a matching file.
            rd.Source = new Uri("Resources/StringResource." + sysLenguage + ".xaml", UriKind.Relative);
            //App(アプリケーション)に、リソースディクショナリーをマージする。
            App.Current.Resources.MergedDictionaries.Add(rd);
        }

        /// <summary>
        /// Uses the same LCID switch as getCultureOS but yields folder names. Thai and Vietnamese
        /// have no case here and fall back to "english".
        /// </summary>
        public string getFolderImgDRS150()
        {
            string retPath = "english";   
            System.Globalization.CultureInfo ci =
                System.Threading.Thread.CurrentThread.CurrentCulture;
            int LCID = ci.Parent.LCID;               //使用しているロケールID
            int lcidW = ci.LCID;

            switch (LCID)
            {
                case 9: retPath = "english"; break;
                case 7: retPath = "german"; break;
                case 10: retPath = "spanish"; break;
                case 12: retPath = "france"; break;
                case 16: retPath = "italia"; break;
                case 17: retPath = "japanese"; break;
                case 19: retPath = "nederland"; break;
                case 18: retPath = "korean"; break;
                case 25: retPath = "russian"; break;
                case 0x7C04: case 4:
                    {
                        switch (lcidW)
                        {
                            case 0x0404:
                            case 0x1404:
                                // zh-TW and zh-MO leave retPath at its default, "english"; only
                                // the other Chinese cultures get "chinese".
                                break;
                            default:
                                retPath = "chinese";
                                break;
                        }
                    }
                    break;
                case 22: retPath = "portugal"; break;
                case 31: retPath = "turkish"; break;
                default: break;
            }
            return retPath;   
        }

    }
}
