/*
 * Invoice as read, with its Id and CreateTime added to the creation fields, FlatId included.
 */
namespace BLL.DTO.Invoices;

public class InvoiceDTO
{
    public int Id { get; set; }
    public InvoiceStatus Status { get; set; }
    public string? Title { get; set; }
    public string? Description { get; set; }
    public decimal Value { get; set; }
    public string? Comment { get; set; }
    public DateTime EndTime { get; set; }
    public DateTime CreateTime { get; set; }
    public int FlatId { get; set; }
}
