/*
 * Renders a page for entering a new invoice: header fields, four dates, a job description and a
 * changeable list of line items. On save, the invoice and its items go to InvoiceService when the
 * create button is clicked. Each input writes straight back into the shared newInvoice or Item
 * objects through binder callbacks, and the page re-renders after each event handler.
 * OnInitialized must run first: it loads the current user and sets every date to the current time.
 * After a save, createdInvoice hides the create button and shows a success toaster with redirect
 * settings.
 */
namespace UniversalApp.Pages
{
    using System.Globalization;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using UniversalApp.Models;
    using UniversalApp.Services;
    using UniversalApp.Shared.Components;

    [Route("/newinvoice")]
    public class NewInvoice : ComponentBase
    {
        /// <summary>
        /// Each page instance creates its own service objects with new; nothing here is shared with
        /// other pages.
        /// </summary>
        InvoiceService invoiceService = new InvoiceService();
        /// <summary>
        /// The invoice being edited; every header input and the description textarea write into
        /// this object, and the same object is passed to dbCreateInvoice.
        /// </summary>
        Invoice newInvoice = new Invoice();
        /// <summary>
        /// Line items in display order, kept apart from newInvoice and passed beside it on save; it
        /// starts empty, so a fresh page shows no item rows.
        /// </summary>
        List<Item> invoiceItems = new List<Item>();
        UserService userService = new UserService();
        User currentUser = new User();
        /// <summary>
        /// Set only by SaveInvoice and never reset, so once true the page stays in its success
        /// state.
        /// </summary>
        bool createdInvoice = false;

        /// <summary>
        /// Sequence numbers must stay the same for each source position so the renderer can match
        /// frames between renders; each helper call uses seven numbers, for example 5 through 11,
        /// which is why the next literal is 12.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h1 class=\"page-heading\">New Invoice</h1>\r\n\r\n");
            builder.OpenElement(1, "form");
            builder.AddAttribute(2, "class", "new-invoice mx-auto my-3 flex md:flex-wrap md:flex-row flex-col gap-3");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "md:w-2/5");
            AddTextField(builder, 5, "Invoice num:", "invoice-num", newInvoice.InvoiceNum, value => newInvoice.InvoiceNum = value);
            builder.AddMarkupContent(12, "\r\n        ");
            AddTextField(builder, 13, "Client name:", "client-name", newInvoice.ClientName, value => newInvoice.ClientName = value);
            builder.AddMarkupContent(20, "\r\n        ");
            AddTextField(builder, 21, "Job name:", "job-name", newInvoice.JobName, value => newInvoice.JobName = value);
            builder.AddMarkupContent(28, "\r\n        <hr>\r\n        \r\n        ");
            // Besides Value and the setter, the lambda gives InputDate an expression that
            // identifies the bound property.
            AddDateField(builder, 29, "START date:", newInvoice.StartDate, value => newInvoice.StartDate = value, () => newInvoice.StartDate);
            builder.AddMarkupContent(36, "\r\n        ");
            AddDateField(builder, 37, "END date:", newInvoice.EndDate, value => newInvoice.EndDate = value, () => newInvoice.EndDate);
            builder.AddMarkupContent(44, "\r\n        ");
            AddDateField(builder, 45, "PAYMENT date:", newInvoice.PaymentDate, value => newInvoice.PaymentDate = value, () => newInvoice.PaymentDate);
            builder.AddMarkupContent(52, "\r\n        ");
            AddDateField(builder, 53, "CREATED date:", newInvoice.CreatedDate, value => newInvoice.CreatedDate = value, () => newInvoice.CreatedDate);
            // Closes the left column div opened at sequence 3.
            builder.CloseElement();

            builder.AddMarkupContent(60, "\r\n    ");
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "md:w-2/5");
            builder.OpenElement(63, "label");
            builder.AddAttribute(64, "class", "flex flex-col");
            builder.AddMarkupContent(65, "<span>Job Description: </span>\r\n            ");
            builder.OpenElement(66, "textarea");
            builder.AddAttribute(67, "name", "job-description");
            builder.AddAttribute(68, "rows", "10");
            builder.AddAttribute(69, "cols", "25");
            // Value, onchange binder and SetUpdatesAttributeName together form two-way binding, so
            // the property updates on the change event (when the field loses focus), not on each
            // keystroke.
            builder.AddAttribute(70, "value", BindConverter.FormatValue(newInvoice.JobDescription));
            builder.AddAttribute(71, "onchange", EventCallback.Factory.CreateBinder(this, value => newInvoice.JobDescription = value, newInvoice.JobDescription));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(72, "\r\n    <hr>\r\n    ");
            builder.OpenElement(73, "div");
            // The foreach variable is fresh on each pass, so each row's binders and Remove button
            // capture their own Item. Rows reuse sequences 74 to 112 and have no key, so the
            // renderer matches them by position.
            foreach (Item item in invoiceItems)
            {
                builder.OpenElement(74, "div");
                builder.AddAttribute(75, "class", "w-full flex flex-col p-3 border-pri border-2 rounded-md mt-3 mx-auto");
                builder.OpenElement(76, "div");
                builder.AddAttribute(77, "class", "w-full flex md:flex-row flex-col gap-3");

                builder.OpenElement(78, "div");
                builder.AddAttribute(79, "class", "flex flex-col w-1/5");
                builder.AddMarkupContent(80, "<span>Item name:</span>\r\n                        ");
                builder.OpenElement(81, "input");
                builder.AddAttribute(82, "class", "border-2 border-pri rounded-sm p-3");
                builder.AddAttribute(83, "type", "text");
                builder.AddAttribute(84, "value", BindConverter.FormatValue(item.Name));
                builder.AddAttribute(85, "onchange", EventCallback.Factory.CreateBinder(this, value => item.Name = value, item.Name));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(86, "\r\n                    ");
                builder.OpenElement(87, "div");
                builder.AddAttribute(88, "class", "flex flex-col w-3/5");
                builder.AddMarkupContent(89, "<span>Description: </span>\r\n                        ");
                builder.OpenElement(90, "textarea");
                builder.AddAttribute(91, "class", "border-2 border-pri rounded-sm p-3");
                builder.AddAttribute(92, "rows", "2");
                builder.AddAttribute(93, "cols", "10");
                builder.AddAttribute(94, "value", BindConverter.FormatValue(item.Description));
                builder.AddAttribute(95, "onchange", EventCallback.Factory.CreateBinder(this, value => item.Description = value, item.Description));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(96, "\r\n                    ");
                builder.OpenElement(97, "div");
                builder.AddAttribute(98, "class", "flex flex-col w-1/5");
                builder.AddMarkupContent(99, "<span>Price: </span>\r\n                        ");
                builder.OpenElement(100, "input");
                builder.AddAttribute(101, "class", "border-2 border-pri rounded-sm p-3");
                builder.AddAttribute(102, "type", "number");
                // Price is formatted and parsed with InvariantCulture, so the number input's dot
                // separator round-trips whatever the server culture is; for example "12.5" is read
                // as 12.5.
                builder.AddAttribute(103, "value", BindConverter.FormatValue(item.Price, CultureInfo.InvariantCulture));
                builder.AddAttribute(104, "onchange", EventCallback.Factory.CreateBinder(this, value => item.Price = value, item.Price, CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(105, "\r\n                ");
                builder.OpenElement(106, "div");
                builder.AddAttribute(107, "class", "mt-3");
                builder.OpenElement(108, "button");
                builder.AddAttribute(109, "class", "btn btn-danger");
                // These buttons sit inside the form, where a button submits by default;
                // preventDefault stops that, so only the callback runs.
                builder.AddEventPreventDefaultAttribute(110, "onclick", true);
                builder.AddAttribute(111, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveItem(item)));
                builder.AddContent(112, "Remove item");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(113, "div");
            builder.AddAttribute(114, "class", "mt-3");
            builder.OpenElement(115, "button");
            builder.AddAttribute(116, "class", "btn btn-sec");
            builder.AddEventPreventDefaultAttribute(117, "onclick", true);
            // AddItem appends a blank Item; the re-render after the callback adds its row at the
            // bottom.
            builder.AddAttribute(118, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddItem));
            builder.AddContent(119, "Add item");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // These two closes end the item container div and the form, so the create button below
            // sits outside the form.
            builder.CloseElement();

            // The create button is shown only until a save succeeds; hiding it removes the way to
            // save the same invoice twice from this page.
            if (!createdInvoice)
            {
                builder.OpenElement(120, "button");
                builder.AddAttribute(121, "class", "btn-suc text-xl px-4 py-2");
                builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveInvoice));
                builder.AddContent(123, "Create Invoice");
                builder.CloseElement();
            }

            builder.AddMarkupContent(124, "<a href=\"/showall\"><button class=\"btn-warn mt-3\">Back</button></a>");

            if (createdInvoice)
            {
                builder.OpenElement(125, "div");
                builder.AddAttribute(126, "class", "mt-3");
                // The toaster gets its message, style and redirect settings as component
                // parameters.
                builder.OpenComponent<ToasterComponent>(127);
                builder.AddAttribute(128, "Message", "Invoice created!");
                builder.AddAttribute(129, "Type", "success");
                builder.AddAttribute(130, "Redirect", true);
                builder.AddAttribute(131, "Location", "invoices");
                builder.AddAttribute(132, "Url", "showall");
                builder.CloseComponent();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Emits a label holding a caption span and a text input bound to one string property,
        /// using sequence through sequence + 6, so callers must leave seven numbers free.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string caption, string name, string value, Action<string> setter)
        {
            builder.OpenElement(sequence, "label");
            builder.AddMarkupContent(sequence + 1, $"<span>{caption}</span>\r\n            ");
            builder.OpenElement(sequence + 2, "input");
            builder.AddAttribute(sequence + 3, "name", name);
            builder.AddAttribute(sequence + 4, "type", "text");
            builder.AddAttribute(sequence + 5, "value", BindConverter.FormatValue(value));
            // The binder calls setter with the new text on change; the current value is passed as
            // its existing value.
            builder.AddAttribute(sequence + 6, "onchange", EventCallback.Factory.CreateBinder(this, setter, value));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Same seven-number layout as AddTextField, but it renders the framework InputDate
        /// component for a DateTime property instead of a raw input.
        /// </summary>
        private void AddDateField(RenderTreeBuilder builder, int sequence, string caption, DateTime value, Action<DateTime> setter, Expression<Func<DateTime>> valueExpression)
        {
            builder.OpenElement(sequence, "label");
            builder.AddMarkupContent(sequence + 1, $"<span>{caption}</span>\r\n            ");
            builder.OpenComponent<InputDate<DateTime>>(sequence + 2);
            builder.AddAttribute(sequence + 3, "format", "dd/MM/yyyy");
            builder.AddAttribute(sequence + 4, "Value", value);
            // When the user picks a date, InputDate parses it and raises ValueChanged, which runs
            // setter and then re-renders this page.
            builder.AddAttribute(sequence + 5, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, setter));
            builder.AddAttribute(sequence + 6, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs once before the first render and loads the user synchronously. The dates are set
        /// here because an unset DateTime would show year 0001 in the pickers.
        /// </summary>
        protected override void OnInitialized()
        {
            currentUser = userService.dbLoadUser();
            // The user id is copied here and again in SaveInvoice.
            newInvoice.UserId = currentUser.UserId;
            newInvoice.StartDate = DateTime.Now; 
            newInvoice.EndDate = DateTime.Now;
            newInvoice.PaymentDate = DateTime.Now;
            newInvoice.CreatedDate = DateTime.Now;
        }

        private void AddItem()
        {
            invoiceItems.Add(new Item());
        }

        private void RemoveItem(Item item)
        {
            // List.Remove drops only the first element that Item's equality matches, and does
            // nothing if none matches.
            invoiceItems.Remove(item);
        }

        private void SaveInvoice()
        {
            // The id is copied again right before the save call.
            newInvoice.UserId = currentUser.UserId;
            // The flag is set only after this call returns; if dbCreateInvoice throws,
            // createdInvoice stays false and the create button remains.
            invoiceService.dbCreateInvoice(newInvoice, invoiceItems);
            createdInvoice = true;
        }
    }
}
