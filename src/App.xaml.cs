using System.Windows;
using System.Windows.Navigation;
using WA10WifiSetupTool.Sources;
using WA10WifiSetupTool.Sources.Utility;

namespace WA10WifiSetupTool
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // 言語リソースをセット(FindResourceより前に行う)
            new CSetLanguage().SetLanguage();

            NavigationWindow window = new NavigationWindow();
            window.Title = (string)FindResource("label_title_tool");
            window.Navigate(new StartPage(cProduct.PRODUCT_TYPE.WA10));
            window.Show();
        }
    }
}
