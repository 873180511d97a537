/*
 * Holds one settings selection as a required Id plus nullable Guid references: a printer, a
 * profile, and the Inset, Infill, Support, Brim and Skirt entries. Every property is get-only, so
 * values are fixed once the constructor runs. Because of the JsonConstructor attribute, Json.NET
 * builds instances through that constructor, matching JSON fields to its parameters by name.
 */
using Newtonsoft.Json;

namespace Aura2.Aura.Models.Entities.Project
{
    public class SettingsSet
    {
        public System.Guid Id { get; }
        /// <summary>
        /// A null value here or in any id below means no reference is chosen; only Id is
        /// non-nullable.
        /// </summary>
        public System.Guid? PrinterId { get; }
        public System.Guid? ProfileId { get; }
        public System.Guid? Inset0SemId { get; }
        public System.Guid? InsetXpSemId { get; }
        public System.Guid? InfillPSemId { get; }
        public System.Guid? InfillPCellularSemId { get; }
        public System.Guid? SupportSemId { get; }
        public System.Guid? SupportInterfaceSemId { get; }
        public System.Guid? BrimSemId { get; }
        public System.Guid? SkirtSemId { get; }
        public System.Guid? InsetXfSemId { get; }
        public System.Guid? InfillFSemId { get; }

        /// <summary>
        /// If a field is missing from the JSON, Json.NET passes the parameter's default, so a
        /// nullable id becomes null and Id becomes Guid.Empty.
        /// </summary>
        [JsonConstructor]
        public SettingsSet(
            System.Guid id,
            System.Guid? printerId,
            System.Guid? profileId,
            System.Guid? inset0SemId,
            System.Guid? insetXpSemId,
            System.Guid? infillPSemId,
            System.Guid? infillPCellularSemId,
            System.Guid? supportSemId,
            System.Guid? supportInterfaceSemId,
            System.Guid? brimSemId,
            System.Guid? skirtSemId,
            System.Guid? insetXfSemId,
            System.Guid? infillFSemId)
        {
            Id = id;
            PrinterId = printerId;
            ProfileId = profileId;
            Inset0SemId = inset0SemId;
            InsetXpSemId = insetXpSemId;
            InfillPSemId = infillPSemId;
            InfillPCellularSemId = infillPCellularSemId;
            SupportSemId = supportSemId;
            SupportInterfaceSemId = supportInterfaceSemId;
            BrimSemId = brimSemId;
            SkirtSemId = skirtSemId;
            InsetXfSemId = insetXfSemId;
            InfillFSemId = infillFSemId;
        }
    }
}
