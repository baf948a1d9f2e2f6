/*
 * Startup checks: the MAUI app wires its BlazorWebView to the host page and the Main component,
 * the home page creates the database, and the menu and support pages show their links and text.
 */
using Bunit;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using UniversalApp.Pages;
using UniversalApp.Shared;

namespace UniversalApp.Tests;

public class StartTests : DatabaseTest
{
    [Fact]
    public void MauiAppShowsMainThroughTheHostPage()
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
        // Uses the same cast chain as the Linux head's Main, so changing how MainPage holds the
        // view breaks both.
        var webView = (BlazorWebView)((MainPage)app.MainPage).Content;

        Assert.Equal("wwwroot/index.html", webView.HostPage);
        // HostPage is relative, so the page must be copied under the output folder.
        Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, webView.HostPage)));
        var root = Assert.Single(webView.RootComponents);
        Assert.Equal("#app", root.Selector);
        Assert.Equal(typeof(Main), root.ComponentType);
    }

    [Fact]
    public void HomeLinksToTheInvoicesAndCreatesTheDatabase()
    {
        var cut = Render<Pages.Index>();

        Assert.NotNull(cut.Find("a[href='/showall'] button"));
        Assert.NotNull(cut.Find("a[href='/newinvoice'] button"));
        // Rendering Index opens the database, which creates the file under the tests' data folder.
        Assert.True(File.Exists(DatabaseFile));
    }

    [Fact]
    public void NavMenuLinksToEachScreen()
    {
        var cut = Render<NavMenu>();

        var links = cut.FindAll("a").Select(link => link.GetAttribute("href"));
        // Order matters here; the empty href is the home link.
        Assert.Equal(new[] { "", "showall", "newinvoice", "user", "support" }, links);
    }

    [Fact]
    public void SupportShowsItsTextAndTheSurvey()
    {
        var cut = Render<Support>();

        Assert.Contains("guides and tutorials", cut.Find("p").TextContent);
        Assert.NotNull(Button(cut, "Give feedback"));
    }
}
