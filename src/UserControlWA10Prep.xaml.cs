using System.Windows;
using System.Windows.Controls;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// UserControlWA10Prep.xaml related events
    /// </summary>
    public partial class UserControlWA10Prep : UserControl
    {
        #region Public Method module

        /// <summary>
        /// Constructor
        /// </summary>
        public UserControlWA10Prep()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Corresponding validity change the open/close
        /// </summary>
        /// <param name="enable">false = close,true = open</param>
        public void Enable(bool enable)
        {
            // Not called by the constructor, so the control stays visible until PreparationPage
            // sets it. Hidden keeps its space in the shared Grid.
            if (true == enable)
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.Visibility = System.Windows.Visibility.Hidden;
            }
        }


        #endregion
    }
}
