/*
 * Backs an invoice edit page. It loads the invoice and its items for InvoiceId and keeps item
 * additions and removals in memory until ConfirmSaveChanges writes them through the service. The
 * two confirmation flags are mutually exclusive, because starting one confirmation clears the
 * other. Deleting navigates to "showall", while saving stays on the page, sets savedChanges and
 * closes the save confirmation.
 */
using Microsoft.AspNetCore.Components;
using UniversalApp.Services;

namespace UniversalApp.Pages;

public partial class EditInvoice : ComponentBase
{
    [Parameter]
    public int InvoiceId { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    
    private InvoiceService invoiceService = new();
    private Models.Invoice invoice = new();
    private List<Models.Item> invoiceItems = new();
    bool savedChanges = false;
    bool confirmDelete = false;
    bool confirmSave = false;
    
    protected override async Task OnInitializedAsync()
    {
        invoice = invoiceService.dbGetInvoice(InvoiceId);

        // Items are fetched only when an invoice came back, so a missing invoice leaves the item
        // list empty.
        if (invoice != null)
        {
            invoiceItems = invoiceService.dbGetItems(InvoiceId);
        }
    }

    void AddItem()
    {
        invoiceItems.Add(new Models.Item());
    }

    void RemoveItem(Models.Item item)
    {
        invoiceItems.Remove(item);
    }

    public void StartDeleteInvoiceConfirmation()
    {
        confirmDelete = true;
        confirmSave = false;
    }

    public void StartSaveChangesConfirmation()
    {
        confirmSave = true;
        confirmDelete = false;
    }

    public void ConfirmDeleteInvoice()
    {
        invoiceService.dbDeleteInvoice(invoice.InvoiceId);
        NavigationManager.NavigateTo("showall");

    }

    public void ConfirmSaveChanges()
    {
        invoiceService.dbEditInvoice(invoice, invoiceItems);
        savedChanges = true;
        confirmSave = false;
    }
}
