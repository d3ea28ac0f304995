/*
 * Shows the preparation instructions for the current product: when the page is built, it reads the
 * product type from StartPage and switches between the WA10 and DRS150 preparation controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// Preparation page.
    /// </summary>
    public partial class PreparationPage : Page
    {

        #region Private Method module

        /// <summary>
        /// Process to customise initialize.
        /// </summary>
        ///
        /// <param name="type">Models(WA10, R50, R30, DRS150)</param>
        private void customiseInitialize(cProduct type)
        {
            switch (type.Id)
            {
                case cProduct.PRODUCT_TYPE.WA10:
                    userControlWA10Prep.Enable(true);
                    userControlDRS150Prep.Enable(false);
                    break;

                // R50, DR_S130 and DR_S150 share the DRS150 instructions panel, while WA10 has its
                // own.
                case cProduct.PRODUCT_TYPE.R50:
                case cProduct.PRODUCT_TYPE.DR_S130:
                case cProduct.PRODUCT_TYPE.DR_S150:
                    userControlWA10Prep.Enable(false);
                    userControlDRS150Prep.Enable(true);
                    break;

                // Any other product id changes neither control, so each keeps the visibility it
                // had after its own construction.
                default:
                    break;
            }
        }


        #endregion

        #region Public Method module

        /// <summary>
        /// Constructor.
        /// </summary>
        public PreparationPage()
        {
            InitializeComponent();

            // This must run after InitializeComponent, because customiseInitialize uses the user
            // controls that call creates.
            cProduct productType = StartPage.getProductType;
            customiseInitialize(productType);
        }


        #endregion
    }
}
