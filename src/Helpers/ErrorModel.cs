/*
 * Error body with a numeric code; the tests expect code 102 for a refused agreement.
 */
namespace Web.Helpers;

public class ErrorModel
{
    public ErrorModel(int code, string message)
    {
        Code = code;
        Message = message;
    }

    public int Code { get; set; }
    public string Message { get; set; }
}
