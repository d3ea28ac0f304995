using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Collections.ObjectModel;
using WA10WifiSetupTool.Sources.Utility;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// UserControlDRS150Prep.xaml related events
    /// </summary>
    public partial class UserControlDRS150Prep : UserControl
    {
        /// <summary>
        /// Binding data
        /// </summary>
        private ObservableCollection<PrepDRS150Data> m_listBox = new ObservableCollection<PrepDRS150Data>();

        #region Public Method module

        /// <summary>
        /// Constructor
        /// </summary>
        public UserControlDRS150Prep()
        {
            InitializeComponent();

            // Read while the parent page runs InitializeComponent, so the product must already be
            // chosen.
            cProduct nowModel = StartPage.getProductType;

            //Common name, always enabled
            string str = label_prepDRS150Item1.Text;
            // Every "%s" in the label becomes the model name; for example, "Set up %s" with R50
            // gives "Set up R50".
            label_prepDRS150Item1.Text = str.Replace("%s", nowModel.Name);


            //Images and Sentence
            CSetLanguage lang = new CSetLanguage();
            string curtLang = lang.getFolderImgDRS150();
            string[] imgarray = new string[7];
            string[] wordarray = new string[7];

            // Step n+1 pairs image n+1.png with resource label_prepDRS150Proc{n+1}. Adding a step
            // needs both, and a missing resource makes FindResource throw.
            for (int n = 0; n < imgarray.Length; n++)
            {
                imgarray[n] = string.Format(@"/WifiConnectionTool;component/Images/{0}/{1}.png", curtLang, n + 1);

                string line = string.Format("label_prepDRS150Proc{0}", (n + 1));
                wordarray[n] = (string)Application.Current.FindResource(line);

                m_listBox.Add(new PrepDRS150Data(imgarray[n], wordarray[n]));
            }

            // R50 picture switching
            // read 1_R50.png
            if (nowModel.Id == cProduct.PRODUCT_TYPE.R50)
            {

                // R50 swaps only the first picture and keeps the Proc1 sentence, the count of
                // seven and the order.
                string line = string.Format(@"/WifiConnectionTool;component/Images/{0}/1_R50.png", curtLang);
                string word1 = (string)Application.Current.FindResource("label_prepDRS150Proc1");

                // Exchange
                m_listBox.RemoveAt(0);
                m_listBox.Insert(0, new PrepDRS150Data(line, word1));

            } // if

            // The control then hides itself; PreparationPage decides which preparation control
            // shows.
            listBox_prepDRS150.ItemsSource = m_listBox;

            // Instruction initially invalid
            Enable(false);

            return;
        }


        /// <summary>
        /// Corresponding validity change the open/close
        /// </summary>
        /// <param name="enable">false = close,true = open </param>
        public void Enable(bool enable) 
        {
            if (true == enable)
            {
                this.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // Hidden, not Collapsed, keeps its layout space in the Grid it shares with the
                // WA10 control.
                this.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        #endregion
    }//eo class



    /// <summary>
    ///  For the binding data for UserControlDRS150Prep.xaml
    /// </summary>
    public sealed class PrepDRS150Data
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="path">image path</param>
        /// <param name="str">sentence</param>
        public PrepDRS150Data(string path, string str)
        {
            ImagePath = path;
            Sentence = str;
        }
        /// <summary>
        /// image path
        /// </summary>
        public string ImagePath { get; set; }
        /// <summary>
        /// sentence
        /// </summary>
        public string Sentence { get; set; }

    }//eo class
}//eo namespace
