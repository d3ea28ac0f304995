using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;

using WA10WifiSetupTool.Sources.Utility;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// Wi-Fi setting page.
    /// </summary>
    public partial class SettingUpPage : Page
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public SettingUpPage()
        {
            InitializeComponent();
        }

        #region Method module

        /// <summary>
        /// Show animation processing during reset.
        /// </summary>
        ///
        /// <param name="totalDev">Total number of PC WiFi.</param>
        public void StartNowProcessingAnimation(int totalDev)
        {
            busyAnimation.Visibility = System.Windows.Visibility.Visible;
            // Value is set to the ordinal, so with totalDev 4 an ordinal of 2 fills half the bar.
            progressBar_setupDev.Maximum = totalDev;
        }

        /// <summary>
        /// To stop the animation processing during reset.
        /// </summary>
        public void StopNowProcessingAnimation()
        {
            // Hidden, not Collapsed, keeps the animation's space so the labels below do not shift.
            busyAnimation.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Update the display name of PC in processing.
        /// </summary>
        ///
        /// <param name="devName">PC name.</param>
        /// <param name="ordinalDev">PC ordinal every time to process the order.</param>
        public void updateCurrentProcessDev(string devName, int ordinalDev)
        {
            string disp = (string)Application.Current.FindResource("label_setIn");
            label_currentDev.Text = disp + "SSID=" + devName;
            // The bar coerces values outside 0..Maximum to the nearest end.
            progressBar_setupDev.Value = ordinalDev;
        }

        #endregion
    }
}
