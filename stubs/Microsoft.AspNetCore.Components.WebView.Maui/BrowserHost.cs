// Stand-in for the platform that shows MAUI's BlazorWebView: ASP.NET Core serves the view's host
// page on 127.0.0.1 (or --urls), and each browser page that connects gets its own web view manager.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

public static class BrowserHost
{
    public static void Run(BlazorWebView view, IServiceProvider services, string[] args)
    {
        var contentRoot = Path.GetDirectoryName(view.HostPage);
        var hostPage = Path.GetRelativePath(contentRoot, view.HostPage);
        // The Development environment adds the static web assets (_framework/blazor.webview.js)
        // to the web root.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            EnvironmentName = Environments.Development,
            ContentRootPath = AppContext.BaseDirectory,
            WebRootPath = contentRoot,
        });
        if (builder.Configuration["urls"] == null)
        {
            builder.WebHost.UseUrls("http://127.0.0.1:5000");
        }

        var app = builder.Build();
        var files = app.Environment.WebRootFileProvider;
        var content = new BrowserWebViewManager(services, new Uri("http://127.0.0.1/"), files, hostPage);

        app.UseWebSockets();
        app.Run(async context =>
        {
            if (!context.WebSockets.IsWebSocketRequest || context.Request.Path != "/_webview")
            {
                await content.ServeAsync(context);
                return;
            }

            using var socket = await context.WebSockets.AcceptWebSocketAsync();
            var baseUri = new Uri($"{context.Request.Scheme}://{context.Request.Host}/");
            await using var manager = new BrowserWebViewManager(services, baseUri, files, hostPage);
            foreach (var root in view.RootComponents)
            {
                await manager.Dispatcher.InvokeAsync(() => manager.AddRootComponentAsync(root.ComponentType, root.Selector, ParameterView.Empty));
            }

            await manager.RunAsync(socket, context.RequestAborted);
        });
        app.Run();
    }
}
