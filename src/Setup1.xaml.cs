/*
 * First setup page: it requests the same 400 by 650 launch and minimum window size as Settings and
 * moves on to Setup2 when its button is clicked.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.ViewManagement;  // required for ApplicationView
using Windows.UI.Xaml.Navigation;

// The Blank Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=234238

namespace UniversalApp
{
    public sealed partial class Setup1 : Page
    {

        public Setup1()
        {
            this.InitializeComponent();
            // set window size
            ApplicationView.PreferredLaunchViewSize = new Windows.Foundation.Size(400, 650);
            ApplicationView.PreferredLaunchWindowingMode = ApplicationViewWindowingMode.PreferredLaunchViewSize;
            ApplicationView.GetForCurrentView().SetPreferredMinSize(new Windows.Foundation.Size() { Width = 400, Height = 650});
        }

        private void button_Click(object sender, Windows.UI.Xaml.RoutedEventArgs e)
        {
            // Setup2 is the next step; the Settings page's new-setup button is what opens this
            // page.
            this.Frame.Navigate(typeof(Setup2));
        }
    }
}
