/*
 * Base for the database tests, which run one at a time because they all share one database file
 * that each test's constructor deletes.
 */
using System.Runtime.CompilerServices;
using Bunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniversalApp.Tests;

/// <summary>
/// Points the app's database at the tests' own folder and starts each test on an empty database.
/// </summary>
public abstract class DatabaseTest : BunitContext
{
    public static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
    public static readonly string DatabaseFile = Path.Combine(DataFolder, "UniversalApp", "invoices.db3");

    [ModuleInitializer]
    internal static void UseTestDataFolder()
    {
        // On Linux, LocalApplicationData follows XDG_DATA_HOME, so DbService puts
        // UniversalApp/invoices.db3 under this folder; the module initializer sets it before any
        // connection opens.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
    }

    protected DatabaseTest()
    {
        if (File.Exists(DatabaseFile))
        {
            File.Delete(DatabaseFile);
        }
    }

    protected static void Click<T>(IRenderedComponent<T> cut, string text) where T : Microsoft.AspNetCore.Components.IComponent
    {
        Button(cut, text).Click();
    }

    protected static AngleSharp.Dom.IElement Button<T>(IRenderedComponent<T> cut, string text) where T : Microsoft.AspNetCore.Components.IComponent
    {
        // Gives null when no button's text matches exactly, which lets tests assert that a button
        // is gone.
        return cut.FindAll("button").FirstOrDefault(button => button.TextContent == text);
    }
}
