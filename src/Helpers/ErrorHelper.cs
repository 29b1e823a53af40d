/*
 * Keeps a fixed set of error models. Each property scans the array for its numeric code and
 * returns the matching shared instance, or null if that code is absent.
 */
namespace Web.Helpers;

public class ErrorHelper
{
    public ErrorModel WrongData => _codeOfErrors.FirstOrDefault(x => x.Code == 102);
    public ErrorModel InvoiceNotDeleted => _codeOfErrors.FirstOrDefault(x => x.Code == 104);
    public ErrorModel FileNotFound => _codeOfErrors.FirstOrDefault(x => x.Code == 701);
    public ErrorModel FileExists => _codeOfErrors.FirstOrDefault(x => x.Code == 702);
    /// <summary>
    /// Order in this array does not matter because lookup is by Code. Adding a code needs both an
    /// entry here and a property.
    /// </summary>
    private readonly ErrorModel[] _codeOfErrors = new ErrorModel[]
    { 
        new ErrorModel(102,"Wrong data"),
        new ErrorModel(701,"File not found"),
        new ErrorModel(702,"File already exists"),
        new ErrorModel(104,"Invoice can not be deleted")
    };
}
