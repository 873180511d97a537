// Stand-in for the EFCore.BulkExtensions package (not served): BulkConfig and
// BulkInsertOrUpdateAsync as the project calls them, doing the upsert through the DbContext.
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace EFCore.BulkExtensions;

public class BulkConfig
{
    /// <summary>Properties a row is matched on; the primary key when empty.</summary>
    public List<string>? UpdateByProperties { get; set; }

    /// <summary>Properties written on insert and left as stored on update.</summary>
    public List<string>? PropertiesToExcludeOnUpdate { get; set; }

    public int BatchSize { get; set; } = 2000;
}

public static class DbContextBulkExtensions
{
    /// <summary>
    /// Inserts each entity that matches no stored row on the UpdateByProperties and overwrites
    /// the matched rows, except for PropertiesToExcludeOnUpdate; saved once per BatchSize rows.
    /// </summary>
    public static async Task BulkInsertOrUpdateAsync<T>(this DbContext context, IList<T> entities, BulkConfig? bulkConfig = null,
        Action<decimal>? progress = null, Type? type = null, CancellationToken cancellationToken = default) where T : class
    {
        bulkConfig ??= new BulkConfig();
        var entityType = context.Model.FindEntityType(typeof(T)) ?? throw new InvalidOperationException($"{typeof(T).Name} is not mapped");
        var match = bulkConfig.UpdateByProperties is { Count: > 0 } names
            ? names.Select(n => entityType.FindProperty(n) ?? throw new InvalidOperationException($"{typeof(T).Name}.{n} is not mapped")).ToList()
            : entityType.FindPrimaryKey()!.Properties.ToList();
        var excluded = new HashSet<string>(bulkConfig.PropertiesToExcludeOnUpdate ?? []);
        var batchSize = bulkConfig.BatchSize > 0 ? bulkConfig.BatchSize : entities.Count;

        var done = 0;
        foreach (var entity in entities)
        {
            var parameter = Expression.Parameter(typeof(T), "e");
            Expression? condition = null;
            foreach (var property in match)
            {
                var value = property.PropertyInfo!.GetValue(entity);
                var equal = Expression.Equal(
                    Expression.Call(typeof(EF), nameof(EF.Property), [property.ClrType], parameter, Expression.Constant(property.Name)),
                    Expression.Constant(value, property.ClrType));
                condition = condition == null ? equal : Expression.AndAlso(condition, equal);
            }

            var stored = await context.Set<T>().SingleOrDefaultAsync(Expression.Lambda<Func<T, bool>>(condition!, parameter), cancellationToken);
            if (stored == null)
            {
                context.Set<T>().Add(entity);
            }
            else
            {
                var entry = context.Entry(stored);
                foreach (var property in entityType.GetProperties())
                {
                    if (property.IsKey() || property.PropertyInfo == null || excluded.Contains(property.Name)) continue;
                    entry.Property(property.Name).CurrentValue = property.PropertyInfo.GetValue(entity);
                }
            }

            if (++done % batchSize == 0) await context.SaveChangesAsync(cancellationToken);
            progress?.Invoke((decimal)done / entities.Count);
        }

        await context.SaveChangesAsync(cancellationToken);
    }
}
