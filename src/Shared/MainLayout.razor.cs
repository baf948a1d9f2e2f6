/*
 * Wraps the content it receives as Body in a flex container next to NavMenu, stacking them in a
 * column on small screens and in a row from the sm breakpoint up.
 */
namespace UniversalApp.Shared
{
    public class MainLayout : Microsoft.AspNetCore.Components.LayoutComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "flex sm:flex-row flex-col");
            __builder.OpenComponent<NavMenu>(2);
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n    <div class=\"top-margin sm:ml-52 print:ml-0\"></div>\r\n    ");
            __builder.OpenElement(4, "main");
            // The print: classes remove the top margin, the start alignment and the minimum height
            // when printing, and set a full viewport minimum width so the body fills the printed
            // page.
            __builder.AddAttribute(5, "class", "flex flex-col items-center print:items-start print:justify-start justify-center p-5 mx-auto min-h-[100vh] print:min-h-auto mt-10 print:mt-0 print:min-w-[100vw] sm:mt-0 sm:w-4/5");
            __builder.AddContent(6, Body);
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
