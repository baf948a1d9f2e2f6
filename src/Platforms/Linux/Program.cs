using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;

namespace UniversalApp;

/// <summary>This machine's platform head: shows the app's BlazorWebView in a browser.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var mauiApp = MauiProgram.CreateMauiApp();
        var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
        var webView = (BlazorWebView)((MainPage)app.MainPage).Content;
        BrowserHost.Run(webView, mauiApp.Services, args);
    }
}
