/*
 * A page that only loads its markup-defined content when constructed.
 */
namespace UniversalApp
{
    public partial class MainPage : Microsoft.Maui.Controls.ContentPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
