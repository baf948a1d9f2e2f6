/*
 * Drives the invoice pages through bUnit against the real database, then checks the stored rows
 * through InvoiceService. StoreInvoice seeds invoices directly, giving the edit and list pages
 * data to show.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using UniversalApp.Models;
using UniversalApp.Pages;
using UniversalApp.Services;

namespace UniversalApp.Tests;

public class InvoiceTests : DatabaseTest
{
    private readonly InvoiceService invoices = new InvoiceService();

    private int StoreInvoice(string client, params string[] itemNames)
    {
        var invoice = new Invoice { InvoiceNum = "INV-" + client, ClientName = client, JobName = "Painting", CreatedDate = new DateTime(2026, 3, 4) };
        invoices.dbCreateInvoice(invoice, itemNames.Select(name => new Item { Name = name, Price = 10 }).ToList());
        // Valid here because the insert in dbCreateInvoice writes the new key back into the
        // invoice object.
        return invoice.InvoiceId;
    }

    [Fact]
    public void NewInvoiceStoresTheInvoiceAndItsItemsUnderTheProfile()
    {
        // Saves the first profile, which gets key 1; the created invoice is expected to carry that
        // as its UserId.
        new UserService().dbSaveUser(new User { FirstName = "Ann" });
        var cut = Render<NewInvoice>();

        cut.Find("input[name='invoice-num']").Change("INV-7");
        cut.Find("input[name='client-name']").Change("Acme");
        cut.Find("input[name='job-name']").Change("Roof");
        cut.Find("textarea[name='job-description']").Change("New tiles");
        Click(cut, "Add item");
        Click(cut, "Add item");
        // Index 1 is the second added item. Click presses the first matching button, so Remove
        // item drops the blank first row and leaves only Tiles at 250.
        cut.FindAll("input[type='text'].border-pri")[1].Change("Tiles");
        cut.FindAll("input[type='number']")[1].Change("250");
        Click(cut, "Remove item");
        Click(cut, "Create Invoice");

        var invoice = Assert.Single(invoices.dbGetInvoices());
        Assert.Equal(("INV-7", "Acme", "Roof", "New tiles", 1), (invoice.InvoiceNum, invoice.ClientName, invoice.JobName, invoice.JobDescription, invoice.UserId));
        var item = Assert.Single(invoices.dbGetItems(invoice.InvoiceId));
        Assert.Equal(("Tiles", 250m), (item.Name, item.Price));
        Assert.Contains("Invoice created!", cut.Find("h2").TextContent);
        // Null from Button shows that the form is gone once the invoice is created.
        Assert.Null(Button(cut, "Create Invoice"));
    }

    [Fact]
    public void EditInvoiceSavesTheChangesAndTheItemList()
    {
        var id = StoreInvoice("Acme", "Paint", "Brushes");
        var cut = Render<EditInvoice>(parameters => parameters.Add(page => page.InvoiceId, id));

        Assert.Equal("Acme", cut.Find("input[name='client-name']").GetAttribute("value"));
        // Two description boxes, one for each seeded item.
        Assert.Equal(2, cut.FindAll("textarea[rows='2']").Count);
        cut.Find("input[name='client-name']").Change("Beta");
        // Drops Paint, the first item, then adds a blank one, so the two text inputs hold Brushes
        // and the new item. Renaming them updates Brushes in place as Rollers and inserts Tape.
        Click(cut, "Remove item");
        Click(cut, "Add item");
        cut.FindAll("input[type='text'].border-pri")[0].Change("Rollers");
        cut.FindAll("input[type='text'].border-pri")[1].Change("Tape");
        Click(cut, "Save changes");
        Click(cut, "Confirm save");

        Assert.Equal("Beta", invoices.dbGetInvoice(id).ClientName);
        Assert.Equal(new[] { "Rollers", "Tape" }, invoices.dbGetItems(id).Select(item => item.Name));
        Assert.EndsWith("/showall", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void EditInvoiceDeletesTheInvoiceAndItsItems()
    {
        var id = StoreInvoice("Acme", "Paint");
        // A second invoice shows that deleting removes only the chosen invoice's items.
        var kept = StoreInvoice("Beta", "Tape");
        var cut = Render<EditInvoice>(parameters => parameters.Add(page => page.InvoiceId, id));

        Click(cut, "Delete invoice");
        Click(cut, "Confirm delete");

        Assert.Null(invoices.dbGetInvoice(id));
        Assert.Empty(invoices.dbGetItems(id));
        Assert.Single(invoices.dbGetItems(kept));
        Assert.EndsWith("/showall", Services.GetRequiredService<NavigationManager>().Uri);
    }

    [Fact]
    public void EditInvoiceOfAnUnknownIdKeepsLoading()
    {
        // The emptied database has no invoice 999, so the page never leaves its loading text.
        var cut = Render<EditInvoice>(parameters => parameters.Add(page => page.InvoiceId, 999));

        Assert.Equal("Loading invoice...", cut.Find("p").TextContent);
    }

    [Fact]
    public void ShowAllListsEachInvoiceWithItsEditLink()
    {
        var first = StoreInvoice("Acme");
        var second = StoreInvoice("Beta");
        var cut = Render<ShowAll>();

        Assert.Contains("Acme", cut.Markup);
        Assert.Contains("Beta", cut.Markup);
        // Each edit link is built from the invoice's stored key.
        Assert.NotNull(cut.Find($"a[href='editinvoice/{first}']"));
        Assert.NotNull(cut.Find($"a[href='editinvoice/{second}']"));
    }
}
