/*
 * Permanent agreements may omit dates; Temporary ones need a start and an end.
 */
namespace DAL.Entities.Enums;

public enum AgreementType
{
    Permanent,
    Temporary
}
