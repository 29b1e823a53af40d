/*
 * Issues and reads back a JWT that carries the user id in an "Id" claim. Also builds Polish HTML
 * email bodies for a password reset, a rent payment reminder and a price change, and loads an
 * email signature from a file.
 */
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.IdentityModel.Tokens;
using System.Text;
using BLL.DTO.Expenses;
using System.Globalization;

namespace Web.Helpers;

internal class UserHelper
{
    internal string GenerateAuthorizationToken(int userId, string secretKey)
    {
        var tokenHandler = new JwtSecurityTokenHandler();
        // The secret's ASCII bytes become the symmetric HMAC-SHA256 key, so tokens verify only
        // against the same secret string.
        var key = Encoding.ASCII.GetBytes(secretKey);
        var tokenDescriptor = new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity(new Claim[]
            {
                new Claim("Id", userId.ToString()),
            }),
            Expires = DateTime.UtcNow.AddYears(1),
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256)
        };
        var token = tokenHandler.CreateToken(tokenDescriptor);
        var tokenAsString = tokenHandler.WriteToken(token);
        return tokenAsString;
    }
    internal int GetUserIdFromClaims(ClaimsPrincipal user)
    {
        // Expects the "Id" claim written by GenerateAuthorizationToken. If the claim is missing,
        // FirstOrDefault returns null and reading Value throws.
        return Convert.ToInt32(user.Claims.ToList().FirstOrDefault(s => s.Type == "Id").Value);
    }
    internal string GetMessageForResetPassword(string newPassword)
    {
        // The new password is inserted into the HTML unchanged.
        string message = "Witaj, <br/><br/>Twoje hasło zostało pomyślnie zresetowane. Twoje nowe hasło to: " +
        $"{newPassword}<p>Jeśli podejrzewasz, że nieautoryzowana osoba uzyskała dostęp do Twojego konta, skontaktuj się natychmiast z pomocą techniczną.</p>" +
        $" --<br/>Z poważaniem, <br/> Zespół TALNEVEX";
        return message;
    }
    internal string GetMessageForMonthlyPaymentNotify(decimal? value, DateTime deadline, string address)
    {
        // Gives a two-digit day and month and a four-digit year, separated by hyphens.
        string deadlineString = deadline.ToString("dd-MM-yyyy", new CultureInfo("pl-PL")); 
        
        string message = $"Szanowni Państwo," +
        $"<p>Mamy nadzieję, że ten email zastaje Państwa w dobrym zdrowiu. Przypominamy, że zbliża się termin płatności za wynajem mieszkania pod adresem {address}. " +
        $"Kwota do zapłaty wynosi {value} zł, a termin płatności przypada na {deadlineString}." +
        $"Uprzejmie prosimy o dokonanie płatności do tego dnia, aby uniknąć dodatkowych opłat, w tym naliczenia odsetek za opóźnienie, oraz przerwy w świadczeniu usług. " +
        $" Jeśli płatność została już dokonana, prosimy zignorować to przypomnienie.</p> " +
        $"<p>W razie jakichkolwiek pytań lub potrzeby wsparcia, prosimy o kontakt pod adresem kontakt@talnevex.example</p>" +
        $"<p>Dziękujemy za szybkie załatwienie tej sprawy.</p>" +
        $"<p>Z poważaniem,</p> <p>TALNEVEX</p>";
        return message;
    }
    internal string GetEmailSignature()
    {
        // This relative path resolves against the process's current working directory.
        string filePath = Path.Combine("App_Data", "email", "email_signature.txt");

        if (File.Exists(filePath))
        {
            return File.ReadAllText(filePath);
        }
        else { return "Podpis emaila nie jest dostępny."; }
    }

    internal string GetTextUpdatePrice(DateTime date, decimal oldMonthlyPayment, decimal newMonthlyPayment, List<ExpensesDTO> expenses)
    {
        string dateString = date.ToString("dd-MM-yyyy", new CultureInfo("pl-PL"));
        StringBuilder stringBuilder = new StringBuilder();
        // Expenses are grouped into categories, and rental counts the Other type as well. For
        // example, Pure_Rental 2000 plus Other 150 gives 2150.
        var pureRental = expenses.Where(x => x.Type is ExpensesType.Pure_Rental or ExpensesType.Other).Sum(e => e.Value);
        var managementFee = expenses.Where(x => x.Type is ExpensesType.Management or ExpensesType.Management_Fee).Sum(e => e.Value);
        var electricity = expenses.Where(x => x.Type == ExpensesType.Electricity).Sum(e => e.Value);
        var gas = expenses.Where(x => x.Type == ExpensesType.Gas).Sum(e => e.Value);
        var internet = expenses.Where(x => x.Type == ExpensesType.Internet).Sum(e => e.Value);
        
        stringBuilder
        .Append("Dzień dobry, <br/><br/>")
        .Append($"Informujemy, że od {dateString} zmienia się wysokość czynszu administracyjnego (stałe opłaty + zmienne zgodnie z umową najmu).")
        .Append($"Prosimy o dokonywanie płatności według poniższych kwot od {dateString}:  ");

        // Only categories whose sum is above zero get a line, so zero or negative categories are
        // left out.
        if (pureRental > 0) stringBuilder.Append($"<br/>Czynsz najmu: {pureRental}");
        if (managementFee > 0) stringBuilder.Append($"<br/>Czynsz administracyjny: {managementFee}");
        if (electricity > 0) stringBuilder.Append($"<br/>Prąd: {electricity}");
        if (gas > 0) stringBuilder.Append($"<br/>Gaz: {gas}");
        if (internet > 0) stringBuilder.Append($"<br/>Internet: {internet}");
        // The totals come from the parameters, not from the sums above, so the listed lines need
        // not add up to the total.
        stringBuilder.Append($"<br/>Łącznie: {newMonthlyPayment}, (<s>{oldMonthlyPayment}</s>)");
        stringBuilder.Append($"<br/>W razie pytań prosimy o kontakt z naszymi menedżerami.");
        
        return stringBuilder.ToString();
    }
}
