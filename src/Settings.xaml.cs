/*
 * Settings page that shows and edits three values kept in ApplicationData local settings: the
 * out-of-range action, the unlock method and the lock-count seconds. The constructor sets the
 * window size and then calls initilizeSettings, which loads the stored values into the text box
 * and radio buttons. Each radio button's Checked handler calls storeSettings, which writes both
 * radio groups back, while the text box handler writes the seconds both to storage and to App's
 * static threshold. The back button opens MainPage and the new-setup button opens Setup1.
 */
using System;

using UnLock;

using Windows.Devices.SmartCards;
using Windows.Security.Credentials;
using Windows.UI.Xaml.Controls;
using Windows.UI.ViewManagement;  // required for ApplicationView
using Windows.Storage;

// The Blank Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=234238

namespace UniversalApp
{
    public sealed partial class Settings : Page
    {
        public Settings()
        {
            this.InitializeComponent();
            // set window size
            ApplicationView.PreferredLaunchViewSize = new Windows.Foundation.Size(400, 650);
            ApplicationView.PreferredLaunchWindowingMode = ApplicationViewWindowingMode.PreferredLaunchViewSize;
            ApplicationView.GetForCurrentView().SetPreferredMinSize(new Windows.Foundation.Size() { Width = 400, Height = 650});

            // initilize settings
            initilizeSettings();
            
        }

        private void button_Click_Back(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            Frame.Navigate(typeof(UnLock.MainPage));
        }

        private void button_Click_New_Setup(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            this.Frame.Navigate(typeof(Setup1));
        }

        private void radioButtonLockAction_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            storeSettings();
        }

        private void radioButtonLockSleepAction_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            storeSettings();
        }

        private void radioButtonNoAction_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            storeSettings();
        }

        private void radioButtonUnlockKeyAction_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            storeSettings();
        }

        private void radioButtonUnlockAutoAction_Checked(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            storeSettings();
        }

        private void textBoxLockSeconds_TextChanged(object sender, Windows.UI.Xaml.Controls.TextChangedEventArgs e)
        {
            String text = textBoxLockSeconds.Text;

            // Empty text is ignored; text that fails to parse, such as "abc", lands in the empty
            // catch; "75" parses but is outside 1 to 59 and is dropped, while "30" updates both
            // the static threshold and the stored value.
            if (text.Length > 0)
            {
                try
                {
                    int n = Int32.Parse(text);
                    if (n >= 1 && n < 60)
                    {
                        App.SETTING_VALUE_LOCK_COUNT_SEC_THRESHOLD = n;
                        ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_LOCK_COUNT_SEC] = App.SETTING_VALUE_LOCK_COUNT_SEC_THRESHOLD;
                    }

                }
                catch
                {

                }
            }
        }
        //----------------------------------- My Functions -----------------------------------

        void initilizeSettings()
        {
            string outOfRange = "";
            string unlockSetting = "";
            int unlockCountSeconds = 0;
            // read settings
            unlockCountSeconds = (int)ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_LOCK_COUNT_SEC];
            // The string casts give null for missing keys, which the check below tests.
            outOfRange = (string)ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_OUT_OF_RANGE];
            unlockSetting = (string)ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_UNLOCK_METHOD];

            // show out of range action options
            textBoxLockSeconds.Text = unlockCountSeconds.ToString();
            // If either string is missing, no radio button is checked in either group.
            if(outOfRange != null && unlockSetting != null)
            {
                if (outOfRange.Equals(App.SETTING_VALUE_OUT_RANGE_LOCK_ACTION))
                {
                    radioButtonLockAction.IsChecked = true;
                }
                else if (outOfRange.Equals(App.SETTING_VALUE_OUT_RANGE_LOCK_SLEEP_ACTION))
                {
                    radioButtonLockSleepAction.IsChecked = true;
                }
                else if (outOfRange.Equals(App.SETTING_VALUE_OUT_RANGE_NO_ACTION))
                {
                    radioButtonNoAction.IsChecked = true;
                }

                // Any stored value other than the key method, including an unrecognised one,
                // selects the automatic option.
                if (unlockSetting.Equals(App.SETTING_VALUE_UNLOCK_METHOD_KEY))
                {
                    radioButtonUnlockKeyAction.IsChecked = true;
                }
                else
                {
                    radioButtonUnlockAutoAction.IsChecked = true;
                }
            }
        }

        void storeSettings()
        {
            // Each group is tested in order and writes at most one value; if no button of a group
            // is checked, that group's stored value is left as it was.
            if(radioButtonLockAction.IsChecked == true)
            {
                ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_OUT_OF_RANGE] = App.SETTING_VALUE_OUT_RANGE_LOCK_ACTION;
            }
            else if(radioButtonLockSleepAction.IsChecked == true)
            {
                ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_OUT_OF_RANGE] = App.SETTING_VALUE_OUT_RANGE_LOCK_SLEEP_ACTION;
            }
            else if(radioButtonNoAction.IsChecked == true)
            {
                ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_OUT_OF_RANGE] = App.SETTING_VALUE_OUT_RANGE_NO_ACTION;
            }

            if(radioButtonUnlockKeyAction.IsChecked == true)
            {
                ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_UNLOCK_METHOD] = App.SETTING_VALUE_UNLOCK_METHOD_KEY;
            }
            else if(radioButtonUnlockAutoAction.IsChecked == true)
            {
                ApplicationData.Current.LocalSettings.Values[App.SETTING_KEY_UNLOCK_METHOD] = App.SETTING_VALUE_UNLOCK_METHOD_AUTOMATIC;
            }
        }
    }
}
