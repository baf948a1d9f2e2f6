/*
 * Invoice row stored by sqlite-net; its items sit in the Item table and point back here through
 * InvoiceId.
 */
using SQLite;

namespace UniversalApp.Models;

public class Invoice
{
    /// <summary>
    /// Left at 0 before insert; sqlite-net writes the new key back into this object.
    /// </summary>
    [PrimaryKey, AutoIncrement]
    public int InvoiceId { get; set; }
    public int UserId { get; set; }
    public string InvoiceNum { get; set; }
    public string ClientName { get; set; }
    public string JobName { get; set; }
    public string JobDescription { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public DateTime PaymentDate { get; set; }
    public DateTime CreatedDate { get; set; }
}
