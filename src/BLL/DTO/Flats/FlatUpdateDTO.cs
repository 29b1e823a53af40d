/*
 * Full flat edit input: every inherited field, plus Id to find the row.
 */
namespace BLL.DTO.Flats;

public class FlatUpdateDTO : FlatCreateDTO
{
    public int Id { get; set; }
}
