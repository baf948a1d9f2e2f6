/*
 * A component with an empty render tree, so it outputs nothing.
 */
namespace UniversalApp
{
    public class _Imports : Microsoft.AspNetCore.Components.ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
        }
    }
}
