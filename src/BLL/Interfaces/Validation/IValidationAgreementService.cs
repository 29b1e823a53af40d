/*
 * Declares an async check of an agreement's optional dates against its type.
 */
namespace BLL.Interfaces.Validation;

public interface IValidationAgreementService
{
    Task<bool> ValidateAgreement(DateTime? startDate, DateTime? endDate, AgreementType type);
}
