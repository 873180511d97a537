namespace Aura.Identity.API.Contract.Requests.User;

/// <summary>
/// Kind of block put on a user account (User.BlockType); no kind is named by the code yet.
/// </summary>
public enum BlockType
{
}
