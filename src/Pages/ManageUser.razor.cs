/*
 * Renders a page at /user for viewing and editing one user record, then writes it back through
 * UserService. OnInitialized loads the record for the fixed argument 1 into currentUser before the
 * first render. Each input takes its value from one property of that object. Its onchange binder
 * writes the edited text back into the same property. That object is therefore the only state
 * shared between rendering and saving. The Save button calls SaveUser, which passes the current
 * object, with all applied edits, to the service.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using UniversalApp.Models;
using UniversalApp.Services;

namespace UniversalApp.Pages
{
    /// <summary>
    /// Only the literal path /user maps here. No route parameters are taken, so which record is
    /// shown is decided solely in OnInitialized.
    /// </summary>
    [Route("/user")]
    public class ManageUser : ComponentBase
    {
        
        private string imageDataUrl;
        /// <summary>
        /// Replaced by the loaded record in OnInitialized. Every binder lambda and SaveUser read
        /// this field when they run, so they all act on whichever object it holds at that moment.
        /// </summary>
        private User currentUser = new User();
        /// <summary>
        /// Each component instance creates its own service object, and both loading and saving go
        /// through that instance.
        /// </summary>
        private UserService userService = new UserService();

        /// <summary>
        /// Builds the page as one flat sequence of builder calls. Every OpenElement must be matched
        /// by a CloseElement in nesting order. Each call site's sequence number must stay unique
        /// and keep increasing in source order, because the diffing step matches frames between
        /// renders by these numbers. Renumber carefully if calls are inserted or moved.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Markup content is inserted as raw HTML, not as escaped text, so only literal strings
            // like these belong in it.
            builder.AddMarkupContent(0, "<h1 class=\"page-heading\">Manage User</h1>\r\n\r\n");
            // The form holds two columns, the Required and Optional divs. They sit side by side
            // from the md breakpoint up and are stacked vertically below it.
            builder.OpenElement(1, "form");
            builder.AddAttribute(2, "class", "flex md:flex-row flex-col");

            // Required fields
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "flex flex-col gap-3");
            builder.AddMarkupContent(5, "<span class=\"text-accent text-2xl font-bold mt-3 mb-[-1rem]\">Required</span>\r\n        ");

            builder.OpenElement(6, "label");
            builder.AddAttribute(7, "class", "flex flex-col");
            builder.AddMarkupContent(8, "<span>Name:</span>\r\n            ");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "flex flex-row gap-3");

            builder.OpenElement(11, "input");
            builder.AddAttribute(12, "class", "w-2/5");
            builder.AddAttribute(13, "placeholder", "First name");
            builder.AddAttribute(14, "name", "fname");
            builder.AddAttribute(15, "type", "text");
            // The value is formatted from the model, and the onchange binder assigns the new
            // string back. Together they form a two-way binding that updates when the input's
            // change event fires, not on every keystroke.
            builder.AddAttribute(16, "value", BindConverter.FormatValue(currentUser.FirstName));
            builder.AddAttribute(17, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.FirstName = value, currentUser.FirstName));
            // Tells the renderer that the preceding onchange handler updates the value attribute.
            // This keeps the render tree's copy of value in step with what the browser already
            // shows after the event.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(18, "\r\n                ");

            builder.OpenElement(19, "input");
            builder.AddAttribute(20, "class", "w-2/5");
            builder.AddAttribute(21, "placeholder", "Last name");
            builder.AddAttribute(22, "name", "lname");
            builder.AddAttribute(23, "type", "text");
            builder.AddAttribute(24, "value", BindConverter.FormatValue(currentUser.LastName));
            builder.AddAttribute(25, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.LastName = value, currentUser.LastName));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();

            // The first close ends the div holding both name inputs, and the second ends the Name
            // label.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(26, "\r\n        ");

            builder.OpenElement(27, "label");
            builder.AddMarkupContent(28, "<span>Business Name: </span>\r\n            ");
            builder.OpenElement(29, "input");
            builder.AddAttribute(30, "name", "business-name");
            builder.AddAttribute(31, "type", "text");
            builder.AddAttribute(32, "value", BindConverter.FormatValue(currentUser.BusinessName));
            builder.AddAttribute(33, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.BusinessName = value, currentUser.BusinessName));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n        ");

            builder.OpenElement(35, "label");
            builder.AddMarkupContent(36, "<span>Business Number:</span>\r\n            ");
            builder.OpenElement(37, "input");
            builder.AddAttribute(38, "name", "business-num");
            builder.AddAttribute(39, "type", "text");
            builder.AddAttribute(40, "value", BindConverter.FormatValue(currentUser.BusinessNumber));
            builder.AddAttribute(41, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.BusinessNumber = value, currentUser.BusinessNumber));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(42, "\r\n        ");

            builder.OpenElement(43, "label");
            builder.AddMarkupContent(44, "<span>Business Logo Image:</span>\r\n            ");
            builder.OpenElement(45, "input");
            builder.AddAttribute(46, "name", "business-logo");
            builder.AddAttribute(47, "type", "text");
            builder.AddAttribute(48, "value", BindConverter.FormatValue(currentUser.LogoPath));
            builder.AddAttribute(49, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.LogoPath = value, currentUser.LogoPath));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(50, "\r\n        ");

            // The preview's src reads LogoPath directly. After the logo input's change event
            // triggers a re-render, the image points at the newly typed path.
            builder.OpenElement(51, "img");
            builder.AddAttribute(52, "src", currentUser.LogoPath);
            builder.AddAttribute(53, "class", "w-48 h-24");
            builder.CloseElement();
            builder.AddMarkupContent(54, "\r\n        \r\n        ");

            builder.OpenElement(55, "label");
            builder.AddMarkupContent(56, "<span>Email:</span>\r\n            ");
            builder.OpenElement(57, "input");
            builder.AddAttribute(58, "name", "email");
            builder.AddAttribute(59, "type", "email");
            builder.AddAttribute(60, "value", BindConverter.FormatValue(currentUser.Email));
            builder.AddAttribute(61, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.Email = value, currentUser.Email));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(62, "\r\n        ");

            builder.OpenElement(63, "label");
            builder.AddMarkupContent(64, "<span>Currency: </span>\r\n            ");
            builder.OpenElement(65, "input");
            builder.AddAttribute(66, "name", "currency");
            builder.AddAttribute(67, "type", "text");
            builder.AddAttribute(68, "value", BindConverter.FormatValue(currentUser.Currency));
            builder.AddAttribute(69, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.Currency = value, currentUser.Currency));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(70, "\r\n        ");

            builder.OpenElement(71, "label");
            builder.AddMarkupContent(72, "<span>Bank Name:</span>\r\n            ");
            builder.OpenElement(73, "input");
            builder.AddAttribute(74, "name", "bankName");
            builder.AddAttribute(75, "type", "text");
            builder.AddAttribute(76, "value", BindConverter.FormatValue(currentUser.BankName));
            builder.AddAttribute(77, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.BankName = value, currentUser.BankName));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(78, "\r\n        ");

            builder.OpenElement(79, "label");
            builder.AddMarkupContent(80, "<span>Bank Acc Number:</span>\r\n            ");
            builder.OpenElement(81, "input");
            builder.AddAttribute(82, "name", "bankAccNum");
            builder.AddAttribute(83, "type", "text");
            builder.AddAttribute(84, "value", BindConverter.FormatValue(currentUser.BankAccNumber));
            builder.AddAttribute(85, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.BankAccNumber = value, currentUser.BankAccNumber));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(86, "\r\n        ");

            builder.OpenElement(87, "label");
            builder.AddMarkupContent(88, "<span>Branch Identifier:</span>\r\n            ");
            builder.OpenElement(89, "input");
            builder.AddAttribute(90, "name", "branchIdentifier");
            builder.AddAttribute(91, "type", "text");
            builder.AddAttribute(92, "value", BindConverter.FormatValue(currentUser.BranchIdentifier));
            builder.AddAttribute(93, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.BranchIdentifier = value, currentUser.BranchIdentifier));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();

            // Ends the Required column; the Optional column below is a sibling div inside the same
            // form.
            builder.CloseElement();
            builder.AddMarkupContent(94, "\r\n    ");

            // Optional fields
            builder.OpenElement(95, "div");
            builder.AddAttribute(96, "class", "flex flex-col gap-3 pl-1");
            builder.AddMarkupContent(97, "<span class=\"text-accent text-2xl font-bold mt-3 mb-[-1rem]\">Optional</span>\r\n        ");

            builder.OpenElement(98, "label");
            builder.AddMarkupContent(99, "<span>Phone</span>\r\n            ");
            builder.OpenElement(100, "input");
            builder.AddAttribute(101, "name", "phone");
            builder.AddAttribute(102, "type", "number");
            // Phone is formatted and parsed with the invariant culture, so the text exchanged with
            // the number input does not vary with the current culture.
            builder.AddAttribute(103, "value", BindConverter.FormatValue(currentUser.Phone, CultureInfo.InvariantCulture));
            // The binder's parse also uses the invariant culture, matching the formatting above,
            // so a value round-trips through the input unchanged.
            builder.AddAttribute(104, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.Phone = value, currentUser.Phone, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(105, "\r\n        ");

            builder.OpenElement(106, "label");
            builder.AddMarkupContent(107, "<span>Website (include https://www.)</span>\r\n            <br>\r\n            ");
            builder.OpenElement(108, "input");
            builder.AddAttribute(109, "name", "website");
            builder.AddAttribute(110, "type", "website");
            builder.AddAttribute(111, "value", BindConverter.FormatValue(currentUser.Website));
            builder.AddAttribute(112, "onchange", EventCallback.Factory.CreateBinder(this, value => currentUser.Website = value, currentUser.Website));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            // Closes the form. The button below sits outside it, so clicking it does not submit
            // the form and only runs the click callback.
            builder.CloseElement();
            builder.AddMarkupContent(113, "\r\n\r\n");

            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "class", "btn-warn text-xl p-2 mt-3");
            // SaveUser takes no parameters, so the callback ignores the mouse event arguments. The
            // component re-renders after the handler returns.
            builder.AddAttribute(116, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveUser));
            builder.AddContent(117, "Save changes");
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once, before the first render. The load is synchronous, so the page does not render
        /// until dbGetUser returns. The argument 1 is fixed, so this page always edits that same
        /// record.
        /// </summary>
        protected override void OnInitialized()
        {
            currentUser = userService.dbGetUser(1);
            // Copies the logo path at load time. Later edits through the logo input change
            // currentUser.LogoPath but leave this field holding the original value.
            imageDataUrl = currentUser.LogoPath;
        }

        private void SaveUser()
        {
            // Passes the same instance the binders have been mutating. Fields that were never
            // edited are sent as loaded, together with any edited ones.
            userService.dbSaveUser(currentUser);
        }
        
    }
}
