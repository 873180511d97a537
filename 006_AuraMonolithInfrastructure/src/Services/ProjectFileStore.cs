using System.Collections.Concurrent;
using System.Text;
using System.Text.Json;
using Aura.Monolith.API.Contract.Responses.Project;
using Aura.Monolith.Domain.Services.ProjectStorage;
using Aura.Printing.Domain.Repositories;

namespace Aura.Monolith.Infrastructure.Services;

/// <summary>
/// 프로젝트 JSON, 3mf, 인덱스 파일 접근 서비스
/// </summary>
public class ProjectFileStore : IProjectFileStore
{
    private static readonly ConcurrentDictionary<string, SemaphoreSlim> SnapshotLocks = new(StringComparer.OrdinalIgnoreCase);

    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        PropertyNameCaseInsensitive = true,
        WriteIndented = true,
    };

    private readonly IMonolithUserRepository _monolithUserRepository;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="monolithUserRepository">모놀리틱 사용자 저장소</param>
    public ProjectFileStore(IMonolithUserRepository monolithUserRepository)
    {
        _monolithUserRepository = monolithUserRepository;
    }

    /// <summary>
    /// 인덱스 읽기
    /// </summary>
    public async Task<ProjectIndex> ReadIndexAsync(Guid userId, CancellationToken cancellationToken)
    {
        var indexPath = await GetIndexPathAsync(userId, cancellationToken);
        if (!File.Exists(indexPath))
            return new ProjectIndex();

        var json = await File.ReadAllTextAsync(indexPath, cancellationToken);
        if (string.IsNullOrWhiteSpace(json))
            return new ProjectIndex();

        try
        {
            return JsonSerializer.Deserialize<ProjectIndex>(json, JsonOptions) ?? new ProjectIndex();
        }
        catch (JsonException exception)
        {
            BackupInvalidJsonFile(indexPath, exception);
            return new ProjectIndex();
        }
    }

    /// <summary>
    /// 인덱스 저장
    /// </summary>
    public async Task SaveIndexAsync(Guid userId, ProjectIndex index, CancellationToken cancellationToken)
    {
        var indexPath = await GetIndexPathAsync(userId, cancellationToken);
        await WriteJsonAtomicAsync(indexPath, index, cancellationToken);
    }

    /// <summary>
    /// 인덱스 항목 추가/갱신
    /// </summary>
    public async Task UpsertIndexItemAsync(Guid userId, ProjectIndexItem item, CancellationToken cancellationToken)
    {
        var indexLock = SnapshotLocks.GetOrAdd(await GetIndexPathAsync(userId, cancellationToken), _ => new SemaphoreSlim(1, 1));
        await indexLock.WaitAsync(cancellationToken);
        try
        {
            var index = await ReadIndexAsync(userId, cancellationToken);

            var map = index.Projects
                .Where(a => a.ProjectId != item.ProjectId)
                .ToList();

            map.Add(item);
            map.Sort((a, b) => Nullable.Compare(b.LastUpdateDateTime ?? b.CreationDateTime, a.LastUpdateDateTime ?? a.CreationDateTime));

            await SaveIndexAsync(userId, new ProjectIndex { Projects = map }, cancellationToken);
        }
        finally
        {
            indexLock.Release();
        }
    }

    /// <summary>
    /// 인덱스 항목 삭제
    /// </summary>
    public async Task RemoveIndexItemAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var indexLock = SnapshotLocks.GetOrAdd(await GetIndexPathAsync(userId, cancellationToken), _ => new SemaphoreSlim(1, 1));
        await indexLock.WaitAsync(cancellationToken);
        try
        {
            var index = await ReadIndexAsync(userId, cancellationToken);

            var projects = index.Projects
                .Where(a => a.ProjectId != projectId)
                .ToList();

            await SaveIndexAsync(userId, new ProjectIndex { Projects = projects }, cancellationToken);
        }
        finally
        {
            indexLock.Release();
        }
    }

    /// <summary>
    /// 프로젝트 JSON 원격 동기화 스냅샷 저장
    /// </summary>
    public async Task SaveSnapshotAsync(
        Guid userId,
        Guid projectId,
        OpenProjectResponse snapshot,
        CancellationToken cancellationToken)
    {
        var path = await GetProjectJsonPathAsync(userId, projectId, cancellationToken);
        var snapshotLock = SnapshotLocks.GetOrAdd(path, _ => new SemaphoreSlim(1, 1));

        await snapshotLock.WaitAsync(cancellationToken);
        try
        {
            OpenProjectMD5Response.RefreshUnionMD5(snapshot);
            await WriteJsonAtomicAsync(path, snapshot, cancellationToken);
        }
        finally
        {
            snapshotLock.Release();
        }
    }

    /// <summary>
    /// Sync 결과가 기대한 최신 로컬 스냅샷에 아직 적용 가능한지 원자적으로 확인한 뒤 isSynced만 갱신
    /// </summary>
    public async Task<OpenProjectResponse?> TryUpdateSnapshotSyncStateAsync(
        Guid userId,
        Guid projectId,
        string expectedUnionMD5,
        bool isSynced,
        CancellationToken cancellationToken)
    {
        var path = await GetProjectJsonPathAsync(userId, projectId, cancellationToken);
        var snapshotLock = SnapshotLocks.GetOrAdd(path, _ => new SemaphoreSlim(1, 1));

        await snapshotLock.WaitAsync(cancellationToken);
        try
        {
            if (!File.Exists(path))
                return null;

            var json = await File.ReadAllTextAsync(path, cancellationToken);
            if (string.IsNullOrWhiteSpace(json))
                return null;

            var snapshot = CloudProjectPayloadNormalizer.DeserializeOpenProject(json, JsonOptions);
            if (snapshot == null || !string.Equals(snapshot.UnionMD5, expectedUnionMD5, StringComparison.Ordinal))
                return null;

            snapshot.IsSynced = isSynced;
            await WriteJsonAtomicAsync(path, snapshot, cancellationToken);
            return snapshot;
        }
        catch (JsonException exception)
        {
            BackupInvalidJsonFile(path, exception);
            return null;
        }
        finally
        {
            snapshotLock.Release();
        }
    }

    /// <summary>
    /// 프로젝트 JSON 로컬 스냅샷 조회
    /// </summary>
    public async Task<OpenProjectResponse?> ReadSnapshotAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var path = await GetProjectJsonPathAsync(userId, projectId, cancellationToken);
        if (!File.Exists(path))
            return null;

        var json = await File.ReadAllTextAsync(path, cancellationToken);
        if (string.IsNullOrWhiteSpace(json))
            return null;

        try
        {
            return CloudProjectPayloadNormalizer.DeserializeOpenProject(json, JsonOptions);
        }
        catch (JsonException exception)
        {
            BackupInvalidJsonFile(path, exception);
            return null;
        }
    }

    /// <summary>
    /// 프로젝트 스냅샷 파일 삭제
    /// </summary>
    public async Task DeleteSnapshotAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var jsonPath = await GetProjectJsonPathAsync(userId, projectId, cancellationToken);
        var mfPath = await GetProject3MfPathAsync(userId, projectId, cancellationToken);
        var thumbnailPath = await GetThumbnailPathAsync(userId, projectId, cancellationToken);

        TryDelete(jsonPath);
        TryDelete(mfPath);
        TryDelete(thumbnailPath);
    }

    /// <summary>
    /// 사용자 프로젝트 저장 경로 생성
    /// </summary>
    public async Task<string> GetProjectDirectoryAsync(Guid userId, CancellationToken cancellationToken)
    {
        var basePath = ResolveUserDataBasePath();
        var cloudUserId = await ResolveUserDirectoryAsync(userId, cancellationToken);
        var target = Path.Combine(basePath, "UserData", cloudUserId, "Project");

        Directory.CreateDirectory(target);
        return target;
    }

    /// <summary>
    /// 현재 디스크에 존재하는 Monolith 프로젝트 사용자 ID 목록 조회
    /// </summary>
    public async Task<IReadOnlyList<Guid>> ReadKnownUserIdsAsync(CancellationToken cancellationToken)
    {
        await Task.CompletedTask;
        var userDataPath = Path.Combine(ResolveUserDataBasePath(), "UserData");
        if (!Directory.Exists(userDataPath))
        {
            return Array.Empty<Guid>();
        }

        var userIds = new List<Guid>();
        foreach (var indexPath in Directory.EnumerateFiles(userDataPath, "index.json", SearchOption.AllDirectories))
        {
            try
            {
                var json = File.ReadAllText(indexPath);
                if (string.IsNullOrWhiteSpace(json))
                {
                    continue;
                }

                var index = JsonSerializer.Deserialize<ProjectIndex>(json, JsonOptions);
                var refs = index?.Projects;
                foreach (var itemRef in refs ?? Enumerable.Empty<ProjectIndexItem>())
                {
                    if (itemRef.UserId != Guid.Empty)
                    {
                        userIds.Add(itemRef.UserId);
                    }
                }
            }
            catch
            {
                // ignore broken index files
            }
        }

        return userIds.Distinct().ToList();
    }

    /// <summary>
    /// 프로젝트 JSON 경로
    /// </summary>
    public async Task<string> GetProjectJsonPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var dir = await GetProjectDirectoryAsync(userId, cancellationToken);
        return Path.Combine(dir, $"{projectId}.json");
    }

    /// <summary>
    /// 프로젝트 3mf 경로
    /// </summary>
    public async Task<string> GetProject3MfPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var dir = await GetProjectDirectoryAsync(userId, cancellationToken);
        return Path.Combine(dir, $"{projectId}.3mf");
    }

    /// <summary>
    /// 프로젝트 썸네일 경로
    /// </summary>
    public async Task<string> GetThumbnailPathAsync(Guid userId, Guid projectId, CancellationToken cancellationToken)
    {
        var dir = await GetProjectDirectoryAsync(userId, cancellationToken);
        return Path.Combine(dir, $"{projectId}.png");
    }

    private async Task<string> GetIndexPathAsync(Guid userId, CancellationToken cancellationToken)
    {
        var dir = await GetProjectDirectoryAsync(userId, cancellationToken);
        return Path.Combine(dir, "index.json");
    }

    private async Task<string> ResolveUserDirectoryAsync(Guid userId, CancellationToken cancellationToken)
    {
        var user = await _monolithUserRepository.ReadByIdAsync(userId, cancellationToken, false);
        var cloudUserId = user.Payload?.CloudUserId;
        if (string.IsNullOrWhiteSpace(cloudUserId))
            return "Default";

        return cloudUserId;
    }

    private static string ResolveUserDataBasePath()
    {
        var userDataPath = Environment.GetEnvironmentVariable("ELECTRON_USER_DATA");
        if (!string.IsNullOrWhiteSpace(userDataPath))
            return userDataPath;

        var current = AppContext.BaseDirectory;
        return Path.Combine(current, "electron-app", "Data");
    }

    private static async Task WriteJsonAtomicAsync<T>(string path, T value, CancellationToken cancellationToken)
    {
        var dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrWhiteSpace(dir))
        {
            Directory.CreateDirectory(dir);
        }

        // Write a unique sibling then rename, so a cancellation or crash cannot leave a partial JSON file.
        var tempPath = $"{path}.{Guid.NewGuid():N}.tmp";
        var json = JsonSerializer.Serialize(value, JsonOptions);
        await File.WriteAllTextAsync(tempPath, json, Encoding.UTF8, cancellationToken);
        File.Move(tempPath, path, true);
    }

    private static void TryDelete(string path)
    {
        try
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
        catch
        {
            // ignore file delete failures
        }
    }

    private static void BackupInvalidJsonFile(string path, JsonException exception)
    {
        try
        {
            if (!File.Exists(path))
                return;

            var backupPath = $"{path}.invalid-{DateTime.UtcNow:yyyyMMddHHmmssfff}";
            File.Move(path, backupPath);
            Console.WriteLine($"Invalid project JSON '{path}' was moved to '{backupPath}': {exception.Message}");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Invalid project JSON '{path}' could not be backed up: {exception.Message}; backup failed: {ex.Message}");
        }
    }
}
