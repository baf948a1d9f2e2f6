/*
 * Holds the current year for the page and requests a database connection when the component
 * initializes.
 */
using UniversalApp.Services;

namespace UniversalApp.Pages
{
    public partial class Index
    {
        int currentYear = DateTime.Now.Year;
        DbService dbService = new DbService();

        protected override void OnInitialized()
        {
            dbService.GetConnection();
        }

    }
}
