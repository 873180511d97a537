/*
 * Builds topic name strings for five settings kinds, each made of a kind prefix, a colon and the
 * company id, optionally followed by a dot and the user id.
 */
namespace Aura.Monolith.Infrastructure.Hub;

public class HubTopics
{
    /// <summary>
    /// Joins ids up to the first null, so Projects(c) gives "Projects:c" and Projects(c, u) gives
    /// "Projects:c.u".
    /// </summary>
    private static string JoinGuids(params Guid?[] ids) =>
        string.Join(".", ids.TakeWhile(id => id.HasValue).Select(id => id!.Value));

    public static string Projects(Guid companyId, Guid? userId = null) =>
        "Projects:" + JoinGuids(companyId, userId);

    public static string Plastics(Guid companyId, Guid? userId = null) =>
        "Plastics:" + JoinGuids(companyId, userId);

    public static string Composites(Guid companyId, Guid? userId = null) =>
        "Composites:" + JoinGuids(companyId, userId);

    public static string Profiles(Guid companyId, Guid? userId = null) =>
        "Profiles:" + JoinGuids(companyId, userId);

    public static string PrinterProperties(Guid companyId, Guid? userId = null) =>
        "PrinterProperties:" + JoinGuids(companyId, userId);
}
