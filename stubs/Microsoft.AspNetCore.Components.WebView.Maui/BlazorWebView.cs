// Stand-in for MAUI's BlazorWebView control (the package is not served here): it holds the host
// page and root components that MainPage.xaml sets; BrowserHost shows it in a browser.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

public class BlazorWebView : View
{
    public string HostPage { get; set; }

    public ObservableCollection<RootComponent> RootComponents { get; } = new();
}

public class RootComponent
{
    public string Selector { get; set; }

    public Type ComponentType { get; set; }
}
