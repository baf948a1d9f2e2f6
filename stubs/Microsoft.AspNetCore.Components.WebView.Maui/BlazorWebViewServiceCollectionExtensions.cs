// Stand-in for the service registrations of MAUI's BlazorWebView package.

namespace Microsoft.Extensions.DependencyInjection;

public static class BlazorWebViewServiceCollectionExtensions
{
    /// <summary>Registers the Blazor web view services of Microsoft.AspNetCore.Components.WebView.</summary>
    public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
    {
        return services.AddBlazorWebView();
    }

    /// <summary>The browser that shows the page brings its own developer tools, so nothing is added.</summary>
    public static IServiceCollection AddBlazorWebViewDeveloperTools(this IServiceCollection services)
    {
        return services;
    }
}
