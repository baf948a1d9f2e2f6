/*
 * Starts the app with a new MainPage as its root page.
 */
namespace UniversalApp
{
    public partial class App : Microsoft.Maui.Controls.Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new MainPage();
        }
    }
}
