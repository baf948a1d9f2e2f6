/*
 * Reads and writes invoices with their items, opening a fresh connection for each call and closing
 * it on return. Writes that touch both tables run in one transaction, so an invoice and its items
 * change together.
 */
using UniversalApp.Models;

namespace UniversalApp.Services;

public class InvoiceService
{
    private readonly DbService dbService = new DbService();

    public void dbCreateInvoice(Invoice invoice, List<Item> items)
    {
        using var db = dbService.GetConnection();
        db.RunInTransaction(() =>
        {
            // Insert fills invoice.InvoiceId with the new key, which the loop below copies into
            // each item.
            db.Insert(invoice);
            foreach (var item in items)
            {
                item.InvoiceId = invoice.InvoiceId;
                db.Insert(item);
            }
        });
    }

    /// <summary>Gives null when no invoice has this id.</summary>
    public Invoice dbGetInvoice(int id)
    {
        using var db = dbService.GetConnection();
        return db.Find<Invoice>(id);
    }

    public List<Invoice> dbGetInvoices()
    {
        using var db = dbService.GetConnection();
        return db.Table<Invoice>().ToList();
    }

    public List<Item> dbGetItems(int id)
    {
        using var db = dbService.GetConnection();
        return db.Table<Item>().Where(item => item.InvoiceId == id).ToList();
    }

    /// <summary>Stores the invoice and makes its stored items exactly the given list.</summary>
    public void dbEditInvoice(Invoice invoice, List<Item> items)
    {
        using var db = dbService.GetConnection();
        db.RunInTransaction(() =>
        {
            db.Update(invoice);
            // New items still have id 0, which matches no stored row, so they never protect one
            // from deletion.
            var kept = items.Select(item => item.ItemId).ToList();
            // Removes this invoice's stored items that are missing from the list, e.g. stored ids
            // 4 and 5 with a list of 5 and 0 deletes item 4.
            db.Table<Item>().Delete(item => item.InvoiceId == invoice.InvoiceId && !kept.Contains(item.ItemId));
            foreach (var item in items)
            {
                item.InvoiceId = invoice.InvoiceId;
                // Id 0 marks an item added since loading, so it is inserted; items that already
                // have an id are updated.
                if (item.ItemId == 0)
                {
                    db.Insert(item);
                }
                else
                {
                    db.Update(item);
                }
            }
        });
    }

    public void dbDeleteInvoice(int id)
    {
        using var db = dbService.GetConnection();
        db.RunInTransaction(() =>
        {
            db.Table<Item>().Delete(item => item.InvoiceId == id);
            db.Delete<Invoice>(id);
        });
    }
}
