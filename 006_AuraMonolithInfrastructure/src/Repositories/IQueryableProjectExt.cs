/*
 * Provides two optional shapers for Project queries. Each does nothing when its flag is false, so
 * callers can chain both without branching. One projects rows to a lighter Project that holds only
 * scalar columns and thumbnails. The other eager-loads eleven owned collections using split
 * queries. ReadAsync always passes them opposite flags.
 */
using Aura.Monolith.Domain.Entities;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories;

public static class IQueryableProjectExt
{
    public static IQueryable<Project> OmitProjectData(this IQueryable<Project> q, bool value)
    {
        if (value)
        {
            // The projection lists neither Data nor any navigation collection, so projects read
            // this way come back without the stored JSON document and without owned settings.
            q = q.Select(a => new Project()
            {
                Id = a.Id,
                UserId = a.UserId,
                CompanyId = a.CompanyId,
                Name = a.Name,
                CreationDateTime = a.CreationDateTime,
                IsTemp = a.IsTemp,
                LastUpdateDateTime = a.LastUpdateDateTime,
                PrintMode = a.PrintMode,
                Thumbnail56 = a.Thumbnail56,
                Thumbnail80 = a.Thumbnail80,
                Thumbnail256 = a.Thumbnail256,
            });
        }

        return q;
    }

    public static IQueryable<Project> IncludeProjectOwnedSettings(this IQueryable<Project> q, bool value)
    {
        if (value)
        {
            // AsSplitQuery sends one SQL query per included collection instead of a single join,
            // so joining eleven collections does not multiply the result rows.
            q = q.Include(a => a.Plastics)
                .Include(a => a.Composites)
                .Include(a => a.ExtruderPs)
                .Include(a => a.ExtruderCs)
                .Include(a => a.Slots)
                .Include(a => a.Printers)
                .Include(a => a.Profiles)
                .Include(a => a.ProfileGroups)
                .Include(a => a.ProfileMaterials)
                .Include(a => a.SlotExtruderMaterials)
                .Include(a => a.SettingSets)
                .AsSplitQuery();
        }

        return q;
    }
}
