/*
 * An invoice as the API returns it, tied to a flat, with EndTime and CreateTime in Unix seconds.
 */
namespace Web.Models.API.Invoices;

public class InvoiceVM
{
    public int Id { get; set; }
    public InvoiceStatus Status { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public decimal Value { get; set; }
    public string? Comment { get; set; }
    public long EndTime { get; set; }
    public long CreateTime { get; set; }
    public int FlatId { get; set; }
}
