using System;

namespace Aura.API.Contract
{
    /// <summary>
    /// Scoped Ids are used to identify resources in a specific scope context.
    /// </summary>
    public record ScopedId(Guid Id, Guid CompanyId, Guid? UserId, Guid? ProjectId = null)
    {
        /// <summary>
        /// Returns the scope of this context
        /// </summary>
        public (Guid CompanyId, Guid? UserId, Guid? ProjectId) GetScope() => (this.CompanyId, this.UserId, this.ProjectId)!;
    }
}
