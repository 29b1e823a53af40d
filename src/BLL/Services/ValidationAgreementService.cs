using BLL.Interfaces.Validation;

namespace BLL.Services;

public class ValidationAgreementService : IValidationAgreementService
{
    /// <summary>
    /// An agreement's dates, when both are given, must start before they end; a temporary agreement needs both.
    /// </summary>
    public Task<bool> ValidateAgreement(DateTime? startDate, DateTime? endDate, AgreementType type)
    {
        if (startDate != null && endDate != null && startDate >= endDate)
        {
            return Task.FromResult(false);
        }
        return Task.FromResult(type != AgreementType.Temporary || (startDate != null && endDate != null));
    }
}
