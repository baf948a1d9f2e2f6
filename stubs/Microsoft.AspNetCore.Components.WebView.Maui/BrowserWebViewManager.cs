// Stand-in for the platform web view of MAUI's BlazorWebView: a WebViewManager whose page is a
// browser page, served over HTTP, that exchanges the manager's messages over a WebSocket.
using System.Net.WebSockets;
using System.Text;
using System.Threading.Channels;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

internal sealed class BrowserWebViewManager : WebViewManager
{
    // Gives blazor.webview.js the window.external bridge a platform web view offers, then starts
    // Blazor as such a web view does.
    private const string BridgeScript = """
        <script>
        (function () {
            var socket = new WebSocket(location.origin.replace(/^http/, 'ws') + '/_webview');
            var receivers = [];
            var pending = [];
            window.external = {
                sendMessage: function (message) { socket.readyState === 1 ? socket.send(message) : pending.push(message); },
                receiveMessage: function (callback) { receivers.push(callback); }
            };
            socket.onmessage = function (event) { receivers.forEach(function (callback) { callback(event.data); }); };
            socket.onopen = function () { pending.splice(0).forEach(function (message) { socket.send(message); }); };
            Blazor.start();
        })();
        </script>
        """;

    private readonly Uri appBaseUri;
    private readonly Channel<string> outgoing = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = true });

    public BrowserWebViewManager(IServiceProvider services, Uri appBaseUri, IFileProvider fileProvider, string hostPageRelativePath)
        : base(services, Dispatcher.CreateDefault(), appBaseUri, fileProvider, new JSComponentConfigurationStore(), hostPageRelativePath)
    {
        this.appBaseUri = appBaseUri;
    }

    /// <summary>The browser loads its pages itself.</summary>
    protected override void NavigateCore(Uri absoluteUri)
    {
    }

    protected override void SendMessage(string message)
    {
        outgoing.Writer.TryWrite(message);
    }

    /// <summary>Answers a request for the host page or one of its files; paths without an extension get the host page.</summary>
    public async Task ServeAsync(HttpContext context)
    {
        var path = context.Request.Path.Value ?? "/";
        var uri = new Uri(appBaseUri, path.TrimStart('/')).AbsoluteUri;
        if (!TryGetResponseContent(uri, !Path.HasExtension(path), out var statusCode, out _, out var content, out var headers))
        {
            context.Response.StatusCode = StatusCodes.Status404NotFound;
            return;
        }

        context.Response.StatusCode = statusCode;
        foreach (var header in headers)
        {
            context.Response.Headers[header.Key] = header.Value;
        }

        await using (content)
        {
            if (context.Response.ContentType?.StartsWith("text/html") != true)
            {
                await content.CopyToAsync(context.Response.Body);
                return;
            }

            using var reader = new StreamReader(content);
            var page = await reader.ReadToEndAsync();
            context.Response.Headers.ContentLength = null;
            await context.Response.WriteAsync(page.Replace("</body>", BridgeScript + "</body>"));
        }
    }

    /// <summary>Carries messages between the page and this manager until the socket closes.</summary>
    public async Task RunAsync(WebSocket socket, CancellationToken cancellation)
    {
        var sending = Task.Run(async () =>
        {
            await foreach (var message in outgoing.Reader.ReadAllAsync(cancellation))
            {
                await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, cancellation);
            }
        }, cancellation);

        var buffer = new byte[16 * 1024];
        using var received = new MemoryStream();
        while (socket.State == WebSocketState.Open)
        {
            var result = await socket.ReceiveAsync(buffer, cancellation);
            if (result.MessageType == WebSocketMessageType.Close)
            {
                break;
            }

            received.Write(buffer, 0, result.Count);
            if (result.EndOfMessage)
            {
                MessageReceived(appBaseUri, Encoding.UTF8.GetString(received.ToArray()));
                received.SetLength(0);
            }
        }

        outgoing.Writer.TryComplete();
        await sending;
    }
}
