/*
 * Renders a static support page with a heading, a paragraph pointing to guides and tutorials, and
 * a SurveyComponent.
 */
namespace UniversalApp.Pages
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using UniversalApp.Shared.Components;

    [Route("/support")]
    public class Support : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h1 class=\"page-heading\">Support</h1>\r\n\r\n");
            builder.AddMarkupContent(1, "<p>You can find all guides and tutorials on our website and YouTube channel.</p>\r\n\r\n");
            // The survey is added with no parameters, so it runs on its own defaults.
            builder.OpenComponent<SurveyComponent>(2);
            builder.CloseComponent();
        }
    }
}
