using SQLite;
using UniversalApp.Models;

namespace UniversalApp.Services;

public class DbService
{
    /// <summary>
    /// Opens the app's database file under the local application data folder, creating it and its
    /// tables when missing.
    /// </summary>
    public SQLiteConnection GetConnection()
    {
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "UniversalApp");
        Directory.CreateDirectory(folder);
        var connection = new SQLiteConnection(Path.Combine(folder, "invoices.db3"));
        connection.CreateTable<Invoice>();
        connection.CreateTable<Item>();
        connection.CreateTable<User>();
        return connection;
    }
}
