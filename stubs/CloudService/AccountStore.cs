// Stand-in for the cloud account service: its accounts, codes and tokens, in memory only.
using System.Collections.Concurrent;
using System.Security.Cryptography;

namespace CloudService;

public class Account
{
    public Guid Id { get; } = Guid.NewGuid();
    public Guid CompanyId { get; } = Guid.NewGuid();
    public required string Email { get; init; }
    public string? Password { get; set; }
    public string? FirstName { get; init; }
    public string? SecondName { get; init; }
    public string? GoogleSub { get; init; }
    public string? WechatOpenId { get; init; }
    public int RoleLevel { get; init; }
    public string? Token { get; set; }
    public string? RefreshToken { get; set; }
}

public class AccountStore
{
    public ConcurrentDictionary<string, Account> Accounts { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ConcurrentDictionary<string, string> RegisterCodes { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ConcurrentDictionary<string, string> ResetCodes { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ProjectStore Projects { get; } = new();

    /// <summary>The account whose current token the request bears, if any.</summary>
    public Account? Bearer(string? authorization) =>
        Accounts.Values.FirstOrDefault(a => a.Token != null && authorization == "Bearer " + a.Token);

    public Account? Find(string? email) =>
        email != null && Accounts.TryGetValue(email, out var account) ? account : null;

    /// <summary>
    /// Makes a six-digit code for the address and "sends" it to the console.
    /// </summary>
    public object? SendCode(ConcurrentDictionary<string, string> codes, string? email)
    {
        var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
        codes[email ?? ""] = code;
        Console.WriteLine($"cloud stand-in: code {code} for {email}");
        return null;
    }

    /// <summary>
    /// True when the code matches; a matching code is used up.
    /// </summary>
    public bool CheckCode(ConcurrentDictionary<string, string> codes, string? email, string? code) =>
        email != null && code != null && codes.TryRemove(new KeyValuePair<string, string>(email, code));

    public Account? SignUp(SignUpBody body)
    {
        var role = body.AdminRole;
        var account = new Account
        {
            Email = body.Email ?? role.Email ?? "",
            Password = role.Password,
            FirstName = role.FirstName,
            SecondName = role.SecondName,
            GoogleSub = role.GoogleSub,
            WechatOpenId = role.WechatOpenId,
            RoleLevel = role.RoleLevel ?? 1,
        };
        return account.Email.Length > 0 && Accounts.TryAdd(account.Email, account) ? account : null;
    }

    /// <summary>
    /// Issues a fresh token pair for the account (the old pair stops working).
    /// </summary>
    public object Tokens(Account account)
    {
        account.Token = NewSecret();
        account.RefreshToken = NewSecret();
        var now = DateTime.UtcNow;
        return new
        {
            token = account.Token,
            refreshToken = account.RefreshToken,
            validBeforeToken = now.AddHours(1),
            validBeforeRefreshToken = now.AddDays(30),
            loginSessionId = Guid.NewGuid(),
            responseUser = User(account),
        };
    }

    public static object User(Account account) => new
    {
        id = account.Id,
        idCompany = account.CompanyId,
        idsRole = Array.Empty<Guid>(),
        loginSessions = Array.Empty<object>(),
        firstName = account.FirstName,
        secondName = account.SecondName,
        email = account.Email,
        phone = (string?)null,
        roleLevel = account.RoleLevel,
        avatarUrl = (string?)null,
    };

    private static string NewSecret() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(24));
}
