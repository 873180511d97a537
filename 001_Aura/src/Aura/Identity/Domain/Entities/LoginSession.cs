/*
 * Login session record linking a user to a refresh token, device IP address, login time and
 * last-seen time; the id and user id are fixed once built.
 */
namespace Aura.Identity.Domain.Entities;

public class LoginSession
{
    public LoginSession(Guid id,
                        Guid userId,
                        string refreshToken,
                        string deviceIP,
                        DateTime loginTime,
                        DateTime lastSeen)
    {
        _id = id;
        _userId = userId;
        _refreshToken = refreshToken;
        _deviceIP = deviceIP;
        _loginTime = loginTime;
        _lastSeen = lastSeen;
    }

    private readonly Guid _id;
    private readonly Guid _userId;
    private string _refreshToken;
    private string _deviceIP;
    private DateTime _loginTime;
    private DateTime _lastSeen;

    public virtual Guid Id { get => _id; init => _id = value; }
    
    public virtual Guid UserId { get => _userId; init => _userId = value; }
    
    /// <summary>
    /// User is a separate navigation property that the constructor does not set, so it stays null
    /// unless loaded or assigned.
    /// </summary>
    public virtual User User { get; set; }
    
    /// <summary>
    /// The refresh token can be replaced in place, keeping the same session id.
    /// </summary>
    public virtual string RefreshToken { get => _refreshToken; set => _refreshToken = value; }
    
    public virtual string DeviceIP { get => _deviceIP; set => _deviceIP = value; }
    
    public virtual DateTime LoginTime { get => _loginTime; set => _loginTime = value; }

    public virtual DateTime LastSeen { get => _lastSeen; set => _lastSeen = value; }
}
