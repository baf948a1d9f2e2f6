/*
 * Renders a fixed block of markup: a paragraph asking for feature requests and bug reports, and a
 * button wrapped in a link to an external survey.
 */
namespace UniversalApp.Shared.Components
{
    public class SurveyComponent : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The whole block is emitted as one static markup entry with sequence number 0, so
            // nothing in it depends on parameters or state.
            __builder.AddMarkupContent(0, "<div class=\"flex flex-col my-3 gap-3 items-center justify-center\"><p>\r\n        We value your feedback! If you have a feature request or have discovered a bug, we kindly request you to take a moment to complete our survey. Your input is essential in helping us enhance Swift Invoice to better meet your needs. Thank you for your participation!\r\n    </p>\r\n    <a href=\"https://feedback.example/survey\"><button class=\"btn-sec\">Give feedback</button></a></div>");
        }
    }
}
