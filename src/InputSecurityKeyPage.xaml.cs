using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace WA10WifiSetupTool.Sources
{
    /// <summary>
    /// Input Security key page.
    /// </summary>
    public partial class InputSecurityKeyPage : Page
    {
        public InputSecurityKeyPage()
        {
            InitializeComponent();

            //Limit the number of character input (64 digits)
            security_key_pass.MaxLength = 64;
            // Both boxes share one limit because only one is visible at a time and the key is
            // copied between them on every toggle.
            security_key_txt.MaxLength = 64;
        }

        #region Event module

        /// <summary>
        /// This event occurs when you display the security key check.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void isShowSecurityKey_Checked(object sender, RoutedEventArgs e)
        {
            security_key_pass.Visibility = System.Windows.Visibility.Collapsed;
            security_key_txt.Visibility  = System.Windows.Visibility.Visible;

            // Copy before focusing so the box that appears already holds what was typed in the
            // hidden one.
            security_key_txt.Text = security_key_pass.Password;
            security_key_txt.Focus();
        }

        /// <summary>
        /// The check of security key is released to display the event.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void isShowSecurityKey_Unchecked(object sender, RoutedEventArgs e)
        {
            security_key_pass.Visibility = System.Windows.Visibility.Visible;
            security_key_txt.Visibility  = System.Windows.Visibility.Collapsed;

            security_key_pass.Password = security_key_txt.Text;
            security_key_pass.Focus();
        }

        /// <summary>
        /// Event occurs when a key is pressed on the security key display checkbox.
        /// </summary>
        ///
        /// <param name="sender">The object that I raised the event.</param>
        /// <param name="e">Event data.</param>
        private void isShowSecurityKey_KeyDown(object sender, KeyEventArgs e)
        {
            //In the enter key when the check in the security key display.
            if(e.Key.Equals(Key.Return))
            {
                // IsChecked is a bool?; from true or false this flips it and raises Checked or
                // Unchecked, which swap the visible box.
                isShowSecurityKey.IsChecked = !isShowSecurityKey.IsChecked;
            }
        }

        #endregion

        #region Method module

        /// <summary>
        /// Gets the security key input.
        /// </summary>
        ///
        /// <param name="key">[out]Input security key.</param>
        ///
        /// <returns>true:Success, false:Cancellation.</returns>
        public bool getSecurityKey(ref string key)
        {
            //Determines hide or display security key.
            if(isShowSecurityKey.IsChecked == true)
            {
                // Read only the visible box; the hidden one holds the copy made at the last toggle
                // and may be stale.
                key = security_key_txt.Text;
            }
            else
            {
                key = security_key_pass.Password;
            }

            return true;
        }

        /// <summary>
        /// Set the number of characters security key input.
        /// </summary>
        ///
        /// <param name="passLength">Maximum number of characters(8 digits or more, 64 or less)</param>
        public void setSecurityKeyLength(int passLength)
        {
            // MaxLength limits typing only, so text already entered is kept even if it is longer;
            // 0 removes the limit.
            security_key_pass.MaxLength = passLength;
            security_key_txt.MaxLength = passLength;
        }

        #endregion
    }
}
