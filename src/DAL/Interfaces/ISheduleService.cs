/*
 * Empty interface that Program registers with the SheduleService implementation.
 */
namespace DAL.Interfaces;

public interface ISheduleService
{
}
