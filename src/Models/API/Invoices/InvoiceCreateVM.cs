/*
 * Input for creating an invoice on a flat, with a status, an amount, an end time held as a long,
 * optional texts and optional uploaded files.
 */
using Microsoft.AspNetCore.Http;
using System.ComponentModel.DataAnnotations;

namespace Web.Models.API.Invoices
{
	public class InvoiceCreateVM
	{
		public InvoiceStatus Status { get; set; }
		public string? Title { get; set; }
		public string? Description { get; set; }
		public decimal Value { get; set; }
		public string? Comment { get; set; }
		public long EndTime { get; set; }
		[Required]
		public int FlatId { get; set; }
		public List<IFormFile>? Files { get; set; }
	}
}
