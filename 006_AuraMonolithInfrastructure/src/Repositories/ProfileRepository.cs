/*
 * Stores and reads Profile entities through an Entity Framework Core context held in a protected
 * property. Each write method stages its change on that context and then calls SaveChangesAsync,
 * so every call commits on its own. Reads filter the Profiles set by company, user, group or
 * scoped id, and several keep only profiles with no ProjectId. DuplicateAsync reads the origin by
 * scoped id, deep-copies it under the target id, renames it when the id differs, and saves the
 * copy.
 */
using Aura.API.Contract;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Repositories;
using Aura.Monolith.Infrastructure.Data;
using Microsoft.EntityFrameworkCore;

namespace Aura.Monolith.Infrastructure.Repositories
{
	public class ProfileRepository : IProfileRepository
	{
		protected virtual MonolithDbContext _monolithDbContext { get; }

		/// <summary>
		/// Leaves the context unset, so a subclass must override the virtual property before any
		/// method runs.
		/// </summary>
		protected ProfileRepository() { }
		public ProfileRepository(MonolithDbContext monolithDbContext, MonolithDbContext dbContext0)
		{
			this._monolithDbContext = monolithDbContext;
		}

		public async Task<Profile> CreateAsync(
	    ScopedId targetId)
		{
			var profile = Profile.Create(targetId);

			await this._monolithDbContext.Profiles.AddAsync(profile);
			await this._monolithDbContext.SaveChangesAsync();

			return profile;
		}

		
		public async Task<Profile> DuplicateAsync(
			ScopedId originId, ScopedId targetId)
		{
			// The lookup passes isDeep as true, but the profile comes back from the same query
			// whatever that flag is. A missing origin returns null and is reported as not found
			// before DeepCopy.
			var origin = await this.ReadByIdAsync(originId, true);
			if (origin == null)
			{
				throw new KeyNotFoundException("No profile matches the origin id.");
			}

			// The third argument is null when origin and target share both Id and CompanyId,
			// otherwise false; for example, origin (A, C) to target (A, C) passes null, while
			// origin (A, C) to target (B, C) passes false.
			var newProfile = origin.DeepCopy(
				targetId,
				false,
				originId.Id == targetId.Id && originId.CompanyId == targetId.CompanyId ? (bool?)null : false,
				true);

			// Change properties here if necessary. Should only be needed if origin Id is diffrerent than target Id
			if(originId.Id != targetId.Id)
			{
				// Only a changed Id renames the copy, so a copy that changes only its company
				// keeps the name; for example, "Base" becomes "Copy of Base".
				newProfile.Name = "Copy of " + origin.Name;
			}

			await this._monolithDbContext.Profiles.AddAsync(newProfile);
			await this._monolithDbContext.SaveChangesAsync();

			return newProfile;
		}

		public async Task<Profile> AddAsync(Profile profile)
		{
			await this._monolithDbContext.Profiles.AddAsync(profile);
			await this._monolithDbContext.SaveChangesAsync();

			return profile;
		}

		public async Task AddAsync(IEnumerable<Profile> profiles)
		{
			await this._monolithDbContext.Profiles.AddRangeAsync(profiles);
			await this._monolithDbContext.SaveChangesAsync();
		}

		public async Task ApplyChangesAsync(Profile profile, Profile changes)
		{
			// SetValues copies matching scalar property values from changes onto profile's entry;
			// the profile must already be tracked by this context for the save to write anything.
			this._monolithDbContext.Entry(profile).CurrentValues.SetValues(changes);
			await this._monolithDbContext.SaveChangesAsync();
		}

		public async Task UpdateAsync(Profile profile)
		{
			// Update marks the entity and what it reaches as modified, so every column is written,
			// not just the changed ones.
			this._monolithDbContext.Profiles.Update(profile);
			await this._monolithDbContext.SaveChangesAsync();
		}

		public async Task UpdateAsync(IEnumerable<Profile> profiles)
		{
			this._monolithDbContext.Profiles.UpdateRange(profiles);
			await this._monolithDbContext.SaveChangesAsync();
		}

		public async Task DeleteAsync(Profile profile)
		{
			this._monolithDbContext.Profiles.Remove(profile);
			await this._monolithDbContext.SaveChangesAsync();
		}

		public async Task DeleteAsync(IEnumerable<Profile> profiles)
		{
			this._monolithDbContext.Profiles.RemoveRange(profiles);

			await this._monolithDbContext.SaveChangesAsync();
		}

		public IEnumerable<Profile> ReadAll(
			bool isDeep = false)
		{
			// Returns the set itself, so the query runs on each enumeration and needs the context
			// still alive.
			return this._monolithDbContext.Profiles;
		}

		public async Task<IEnumerable<Profile>> ReadByProfileGroupIdAsync(
			Guid profileGroupId,
			bool isDeep = false)
		{
			// ToListAsync runs the query now; profiles tied to a project are left out.
			return await this._monolithDbContext.Profiles
				.Where(a => a.ProfileGroupId == profileGroupId)
				.Where(a => a.ProjectId == null)
				.ToListAsync();
		}

		public async Task<IEnumerable<Profile>> ReadByCompanyIdAsync(
			Guid companyId,
			bool isDeep = false)
		{
			return await this._monolithDbContext.Profiles
				.Where(a => a.CompanyId == companyId)
				.Where(a => a.ProjectId == null)
				.ToListAsync();
		}

		public async Task<IEnumerable<Profile>> ReadByCompanyAndUserIdAsync(
			Guid companyId,
			Guid userId,
			bool isDeep = false)
		{
			return await this._monolithDbContext.Profiles
				.Where(a => a.CompanyId == companyId)
				.Where(a => a.UserId == userId)
				.Where(a => a.ProjectId == null)
				.ToListAsync();
		}

		public async Task<Profile?> ReadByIdAsync(
			ScopedId id,
			bool isDeep = false)
		{
			// Returns null when nothing matches and throws when more than one row matches.
			return await this._monolithDbContext.Profiles
				.SingleOrDefaultAsync(id.ToEqualityExpression<Profile>());
		}

		public IEnumerable<Profile> ReadByProfileGroupId(
			ScopedId profileGroupId)
		{
			// Deferred query: the group is matched on the scoped id's Id, and the remaining scope
			// parts come from ToScopeEqualityExpression.
			return this._monolithDbContext.Profiles
				.Where(a => a.ProfileGroupId == profileGroupId.Id)
				.Where(profileGroupId.ToScopeEqualityExpression<Profile>());
		}
		
		public async Task<Profile?> ReadByIdAndGroupIdAsync(
			ScopedId id,
			bool isDeep = false)
		{
			// Throws if more than one row matches all four conditions.
			return await this._monolithDbContext.Profiles
				.SingleOrDefaultAsync(a => a.Id == id.Id && a.ProfileGroupId == id.CompanyId && a.UserId == id.UserId && a.ProjectId == id.ProjectId);
		}

		public static class PrivateNames
		{
			/// <summary>
			/// Returns the name of the protected context property as a string, which must stay
			/// equal to that member's name.
			/// </summary>
			public static string _monolithDbContext
			{
				get
				{
					return "_monolithDbContext";
				}
			}
		}
	}
}
