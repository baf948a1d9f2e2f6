/*
 * One line item of an invoice; the index on InvoiceId serves lookups and deletes by invoice.
 */
using SQLite;

namespace UniversalApp.Models;

public class Item
{
    [PrimaryKey, AutoIncrement]
    public int ItemId { get; set; }
    [Indexed]
    public int InvoiceId { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public decimal Price { get; set; }
}
