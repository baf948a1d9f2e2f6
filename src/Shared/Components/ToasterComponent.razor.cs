/*
 * Renders a notification banner whose colours follow Type. It shows Message as a heading and, when
 * Redirect is set, a link button built from Url and Location. All output comes from the five
 * parameters; the component keeps no state of its own.
 */
namespace UniversalApp.Shared.Components
{
    public class ToasterComponent : Microsoft.AspNetCore.Components.ComponentBase
    {
        [Microsoft.AspNetCore.Components.Parameter]
        public string Message { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public string Type { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public bool Redirect { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public string Location { get; set; }
        [Microsoft.AspNetCore.Components.Parameter]
        public string Url { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Type picks the colour classes: "danger" gives red, "success" green and "warn"
            // yellow. Any other value, null included, adds no colour classes, leaving only the
            // base layout classes.
            __builder.AddAttribute(1, "class", "flex justify-between border-2 px-5 py-3 rounded-md text-white\r\n    " + (Type == "danger"
? "bg-red-500 border-red-800"
: Type == "success"
? "bg-green-500 border-green-800"
: Type == "warn"
? "bg-yellow-500 border-yellow-800"
: ""));
            __builder.OpenElement(2, "h2");
            __builder.AddContent(3, Message);
            __builder.CloseElement();
            // When Redirect is false, Url and Location are ignored and no link is rendered.
            if (Redirect)
            {
                __builder.OpenElement(4, "a");
                __builder.AddAttribute(5, "href", Url);
                __builder.OpenElement(6, "button");
                __builder.AddContent(7, "Go to ");
                __builder.AddContent(8, Location);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }
    }
}
