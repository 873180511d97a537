// Stand-in for the cloud project service: the projects and part files each account uploads, in
// memory only, listed and handed back on download.
using System.Collections.Concurrent;
using System.Text.Json.Nodes;

namespace CloudService;

public class ProjectStore
{
    /// <summary>Each account's projects by project id, as the upload sent them.</summary>
    public ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, JsonObject>> Projects { get; } = new();

    /// <summary>Part and mask files by project, part and category ("parts" or "masks").</summary>
    public ConcurrentDictionary<(Guid ProjectId, Guid PartId, string Category), byte[]> Files { get; } = new();

    public ConcurrentDictionary<Guid, JsonObject> Of(Account account) =>
        Projects.GetOrAdd(account.Id, _ => new ConcurrentDictionary<Guid, JsonObject>());

    /// <summary>Stores the uploaded project under its id; false when it carries none.</summary>
    public bool Upload(Account account, JsonObject project)
    {
        var id = ProjectId(project);
        if (id == null) return false;
        Of(account)[id.Value] = project;
        return true;
    }

    /// <summary>
    /// The stored project as the detail reader takes it: the settings the upload sends as
    /// ProjectSettingsDTO come back as ProjectSettings.
    /// </summary>
    public JsonObject? Detail(Account account, Guid projectId)
    {
        if (!Of(account).TryGetValue(projectId, out var stored)) return null;
        var detail = (JsonObject)stored.DeepClone();
        if (detail.Remove("ProjectSettingsDTO", out var settings)) detail["ProjectSettings"] = settings;
        return detail;
    }

    public bool Delete(Account account, Guid projectId)
    {
        if (!Of(account).TryRemove(projectId, out _)) return false;
        foreach (var key in Files.Keys.Where(k => k.ProjectId == projectId)) Files.TryRemove(key, out _);
        return true;
    }

    /// <summary>A file may only be stored against a project of the account.</summary>
    public bool AddFile(Account account, Guid projectId, Guid partId, string category, byte[] content)
    {
        if (!Of(account).ContainsKey(projectId)) return false;
        Files[(projectId, partId, category)] = content;
        return true;
    }

    public byte[]? File(Account account, Guid projectId, Guid partId, string category) =>
        Of(account).ContainsKey(projectId) && Files.TryGetValue((projectId, partId, category), out var content) ? content : null;

    private static Guid? ProjectId(JsonObject project) =>
        (project["ProjectId"] ?? project["projectId"]) is JsonValue value && Guid.TryParse(value.ToString(), out var id) ? id : null;
}
