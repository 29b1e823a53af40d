/*
 * Pairs a flat with a rent amount and its current contract, which is null when there is none.
 */
using System.ComponentModel.DataAnnotations;
using Web.Models.API.RentalContracts;

namespace Web.Models.API.Flats
{
    public class FlatContractVM
    {
        public FlatVM Flat { get; set; }
        public decimal Rent { get; set; }
        public RentalContractVM? ActualContract { get; set; }
    }
}
