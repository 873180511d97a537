/*
 * Copies a project's data into the company and user library in a fixed order: plastics,
 * composites, printers with their children, setting sets, profile groups, profiles, then profile
 * materials. Each section keeps one item per key, rebuilds it under a ScopedId made from the
 * item's Id with companyId and userId, and reads the library row for that ScopedId. It then either
 * applies the rebuilt values to that row or queues the item for a later write. The printer section
 * fills printerTemplates, which the setting set section reads to find each set's printer Key, so
 * printers must be handled before setting sets. Every repository call is awaited one after
 * another.
 */
using Aura.API.Contract;
using Aura.API.Contract.Internal;
using Aura.Identity.API.Contract;
using Aura.Identity.API.Contract.Responses;
using Aura.Monolith.API.Contract.Requests;
using Aura.Monolith.API.Contract.Responses;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Entitites;
using Aura.Monolith.Domain.Repositories;
using Aura.Printing.Domain.Repositories;
using MassTransit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Threading.Tasks;

namespace Aura.Monolith.Domain.Services
{
    public partial class ProjectService : IProjectService
    {
        /// <summary>
        /// Copies the project's non-approved plastics, composites, printers (with their children
        /// when new to the library), setting sets, profile groups, profiles and all profile materials into the library scoped
        /// to companyId and userId. Existing rows are updated and missing ones are added. Despite
        /// its name, the method returns nothing and writes to the repositories as it runs.
        /// </summary>
        public async Task IsBelmetoApproved(Project project, Guid companyId, Guid userId)
        {
            // Only rows not flagged IsBelmetoApproved are kept, and when several share an Id the
            // first in the project's order wins; for example two profiles with Id A leave only the
            // earlier one. These lists are built now but processed only after the printer and
            // setting set sections.
            var profileEnum = project.Profiles.Where(a => !a.IsBelmetoApproved).GroupBy(a => a.Id).Select(g => g.First());
            var profiles = profileEnum.ToList();
            var profileGroupEnum = project.ProfileGroups.Where(a => !a.IsBelmetoApproved).GroupBy(a => a.Id).Select(g => g.First());
            var profileGroups = profileGroupEnum.ToList();
            // Profile materials are not filtered on IsBelmetoApproved; only duplicates by Id are
            // dropped.
            var profileMaterialEnum = project.ProfileMaterials.GroupBy(a => a.Id).Select(g => g.First());
            var profileMaterials = profileMaterialEnum.ToList();

            var plasticEnum = project.Plastics.Where(a => !a.IsBelmetoApproved).GroupBy(a => a.Id).Select(g => g.First());
            var plastics = plasticEnum.ToList();
            if (plastics.Count > 0)
            {
                var addList = new List<Plastic>();

                foreach (var plastic in plastics)
                {
                    // The lookup scope carries no project, so the same plastic Id coming from
                    // different projects resolves to the same company and user scope.
                    var scopedId = new ScopedId(plastic.Id, companyId, userId);
                    var original = await _plasticRepository.ReadByIdAsync(scopedId);
                    var template = Plastic.FromAuraModel(scopedId, plastic, false);
                    if (original != null)
                    {
                        // The library row keeps its own Key. The template is rebuilt from the
                        // project data and its values are applied to the stored record, which
                        // this read tracks (a copy with the same Key can't be attached beside it).
                        template.Key = original.Key;
                        await _plasticRepository.ApplyChangesAsync(original, template);
                    }
                    else
                    {
                        // New plastics are collected here and added together in one call after the
                        // loop.
                        addList.Add(template);
                    }
                }

                // Updates run before adds. No repository call is made when the list is empty.
                if (addList.Count > 0)
                {
                    await _plasticRepository.AddAsync(addList);
                }
            }

            // Composites follow the same read, apply-or-add pattern as plastics: existing rows are
            // updated one by one and new rows are added in a single batch.
            var compositeEnum = project.Composites.Where(a => !a.IsBelmetoApproved).GroupBy(a => a.Id).Select(g => g.First());
            var composites = compositeEnum.ToList();
            if (composites.Count > 0)
            {
                var addList = new List<Composite>();

                foreach (var composite in composites)
                {
                    var scopedId = new ScopedId(composite.Id, companyId, userId);
                    var original = await _compositeRepository.ReadByIdAsync(scopedId);
                    var template = Composite.FromAuraModel(scopedId, composite, false);
                    if (original != null)
                    {
                        template.Key = original.Key;
                        await _compositeRepository.ApplyChangesAsync(original, template);
                    }
                    else
                    {
                        addList.Add(template);
                    }
                }

                if (addList.Count > 0)
                {
                    await _compositeRepository.AddAsync(addList);
                }
            }

            var printerEnum = project.Printers.Where(a => !a.IsBelmetoApproved).GroupBy(a => a.Id).Select(g => g.First());
            var printers = printerEnum.ToList();
            // The library rows written for these printers, whose Keys the setting sets below hang off.
            var printerTemplates = new List<PrinterProperties>();
            if (printers.Count > 0)
            {
                var addList = new List<PrinterProperties>();

                var slotTemplates = new List<Slot>();
                var extruderPTemplates = new List<ExtruderP>();
                var extruderCTemplates = new List<ExtruderC>();
                var semTemplates = new List<SlotExtruderMaterialEntity>();
                var settingSetTemplates = new List<SettingSet>();

                foreach (var printer in printers)
                {
                    var scopedId = new ScopedId(printer.Id, companyId, userId);
                    var original = await _printerPropertiesRepository.ReadByIdAsync(scopedId, false);
                    var template = PrinterProperties.FromAuraModel(scopedId, printer, false);
                    // Each child list is deep-copied under a library ScopedId and pointed at the
                    // template's Id and Key. A null list on the project printer becomes an empty
                    // list, so the AddRange calls below never receive null.
                    template.ExtruderPs = printer.ExtruderPs?.Select(a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), template.Id, template.Key)).ToList() ?? new List<ExtruderP>();
                    template.ExtruderCs = printer.ExtruderCs?.Select(a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), template.Id, template.Key)).ToList() ?? new List<ExtruderC>();
                    template.Slots = printer.Slots?.Select(a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), template.Id, template.Key)).ToList() ?? new List<Slot>();
                    template.SettingSets = printer.SettingSets?.Select(a => a.DeepCopy(new ScopedId(a.Id, companyId, userId), template.Id, template.Key)).ToList() ?? new List<SettingSet>();
                    // The template is stored before its Key may be replaced in the update branch.
                    // The list holds the same object, so that Key change is still seen by the
                    // setting set lookup further down.
                    printerTemplates.Add(template);
                    if (original != null)
                    {
                        // The stored printer is tracked by this read, so the template's values
                        // are applied to it; its children stay the library's own (copies of them
                        // would carry no Keys and be added a second time).
                        template.Key = original.Key;
                        await _printerPropertiesRepository.ApplyChangesAsync(original, template);
                        continue;
                    }

                    // Only printers absent from the library reach this point, so only their
                    // children are queued for writing.
                    addList.Add(template);
                    extruderPTemplates.AddRange(template.ExtruderPs);
                    extruderCTemplates.AddRange(template.ExtruderCs);
                    slotTemplates.AddRange(template.Slots);
                    settingSetTemplates.AddRange(template.SettingSets);
                    // Slot extruder materials are gathered from every queued slot; a slot whose
                    // list is null contributes nothing.
                    semTemplates.AddRange(template.Slots.SelectMany(a => a.SlotExtruderMaterials ?? Enumerable.Empty<SlotExtruderMaterialEntity>()));
                }

                if (addList.Count > 0)
                {
                    // New printers are added in one batch before any of their children are
                    // written.
                    await _printerPropertiesRepository.AddAsync(addList);
                }

                if (extruderPTemplates.Count > 0)
                {
                    // The new printers' children are written with UpdateAsync after their add.
                    // They are deduplicated on the full ScopedId, including ProjectId, so one
                    // child shared by two printers is written once.
                    await _extruderPRepository.UpdateAsync(extruderPTemplates.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First()));
                }

                if (extruderCTemplates.Count > 0)
                {
                    await _extruderCRepository.UpdateAsync(extruderCTemplates.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First()));
                }

                if (slotTemplates.Count > 0)
                {
                    await _slotRepository.UpdateAsync(slotTemplates.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First()));
                }

                if (semTemplates.Count > 0)
                {
                    await _slotExtruderMaterialRepository.UpdateAsync(semTemplates.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First()));
                }

                if (settingSetTemplates.Count > 0)
                {
                    await _settingSetRepository.UpdateAsync(settingSetTemplates.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First()));
                }
            }

            // These setting sets come from the project itself, not from its printers, and are not
            // filtered on IsBelmetoApproved. They are deduplicated on the full ScopedId including
            // ProjectId rather than on Id alone, and a null collection yields an empty list.
            var settingSetEnums = project.SettingSets?.GroupBy(a => new ScopedId(a.Id, a.CompanyId, a.UserId, a.ProjectId)).Select(g => g.First());
            var settingSets = settingSetEnums?.ToList() ?? new List<SettingSet>();
            if (settingSets.Count > 0)
            {
                // The lookup is seeded with the library printers written above, so their library
                // Keys are used. A printer that was filtered out as approved is read from the
                // library instead, and the result is cached in the dictionary for later sets.
                var templatePrinterKeyById = printerTemplates.GroupBy(a => a.Id).ToDictionary(g => g.Key, g => g.First().Key);
                var addList = new List<SettingSet>();

                foreach (var settingSet in settingSets)
                {
                    // For example, a set whose PrinterId was written above takes that printer's
                    // Key straight from the dictionary. A set whose printer is missing from it
                    // costs one library read, and later sets with the same PrinterId find the
                    // cached Key.
                    if (!templatePrinterKeyById.TryGetValue(settingSet.PrinterId, out var templatePrinterKey))
                    {
                        var printer = await _printerPropertiesRepository.ReadByIdAsync(new ScopedId(settingSet.PrinterId, companyId, userId), false);
                        if (printer == null)
                        {
                            // A set whose printer is neither among the written printers nor in the
                            // library is skipped and not copied.
                            continue;
                        }

                        templatePrinterKey = printer.Key;
                        templatePrinterKeyById[settingSet.PrinterId] = templatePrinterKey;
                    }

                    var scopedId = new ScopedId(settingSet.Id, companyId, userId);
                    var original = await _settingSetRepository.ReadByIdAsync(scopedId);
                    // The copy is rescoped to the library and linked to its printer by PrinterId
                    // and the library printer Key found above.
                    var template = settingSet.DeepCopy(scopedId, settingSet.PrinterId, templatePrinterKey);
                    if (original != null)
                    {
                        // The stored row is tracked by this read (and by the printer read before
                        // it), so the template's values are applied to it rather than attached
                        // as a second instance with the same Key.
                        template.Key = original.Key;
                        await _settingSetRepository.ApplyChangesAsync(original, template);
                    }
                    else
                    {
                        addList.Add(template);
                    }
                }

                if (addList.Count > 0)
                {
                    // New setting sets are written in one batch through UpdateAsync, as the new
                    // printers' children are, not through AddAsync.
                    await _settingSetRepository.UpdateAsync(addList);
                }
            }

            if (profileGroups.Count > 0)
            {
                // Profile groups are written one at a time with no batch, and each group gets at
                // most one repository write per call.
                foreach (var profileGroup in profileGroups)
                {
                    var scopedId = new ScopedId(profileGroup.Id, companyId, userId);
                    var original = await _profileGroupRepository.ReadByIdAsync(scopedId);
                    if (original == null)
                    {
                        // A group missing from the library is created with source TempProjectCache
                        // and this project's Id.
                        await _profileGroupRepository.CreateAsync(scopedId, profileGroup.Name, profileGroup.PrinterType, false, ProfileGroupSourceType.TempProjectCache, project.Id);
                        continue;
                    }

                    // The ordinal comparison is case sensitive, so "Abs" and "ABS" count as
                    // different names. When the name differs, only the name is updated and the
                    // source check below is skipped for this group in this call.
                    if (!string.Equals(original.Name, profileGroup.Name, StringComparison.Ordinal))
                    {
                        await _profileGroupRepository.UpdateNameAsync(original, profileGroup.Name);
                        continue;
                    }

                    // The source is rewritten when either the source type or the source project
                    // differs. A group already marked TempProjectCache for this project gets no
                    // write.
                    if (original.SourceType != ProfileGroupSourceType.TempProjectCache || original.SourceProjectId != project.Id)
                    {
                        await _profileGroupRepository.UpdateSourceAsync(original, ProfileGroupSourceType.TempProjectCache, project.Id);
                    }
                }
            }

            if (profiles.Count > 0)
            {
                var addList = new List<Profile>();
                // Profiles follow the plastic pattern and are handled after profile groups.
                foreach (var profile in profiles)
                {
                    var scopedId = new ScopedId(profile.Id, companyId, userId);
                    var original = await _profileRepository.ReadByIdAsync(scopedId, false);
                    var template = Profile.FromAuraModel(scopedId, profile, false, true);
                    if (original != null)
                    {
                        template.Key = original.Key;
                        await _profileRepository.ApplyChangesAsync(original, template);
                    }
                    else
                    {
                        addList.Add(template);
                    }
                }

                if (addList.Count > 0)
                {
                    await _profileRepository.AddAsync(addList);
                }
            }

            if (profileMaterials.Count > 0)
            {
                var updateList = new List<ProfileMaterial>();
                var addList = new List<ProfileMaterial>();
                foreach (var profileMaterial in profileMaterials)
                {
                    var scopedId = new ScopedId(profileMaterial.Id, companyId, userId);
                    var original = await _profileMaterialRepository.ReadByIdAsync(scopedId);
                    // The template keeps the project's ProfileGroupId, PlasticId, CompositeId and
                    // ProfileGroupKey unchanged; only its own Id is rescoped to the library.
                    var template = ProfileMaterial.Create(scopedId, profileMaterial.ProfileGroupId, profileMaterial.PlasticId, profileMaterial.CompositeId, profileMaterial.ProfileGroupKey);
                    if (original != null)
                    {
                        template.Key = original.Key;
                        // Unlike the other sections, existing materials are not passed to
                        // ApplyChangesAsync. They take the library Key and are written together in
                        // one UpdateAsync call.
                        updateList.Add(template);
                    }
                    else
                    {
                        addList.Add(template);
                    }
                }

                if (updateList.Count > 0)
                {
                    await _profileMaterialRepository.UpdateAsync(updateList);
                }
                if (addList.Count > 0)
                {
                    foreach (var profileMaterial in addList)
                    {
                        // New materials are written one at a time through the single-item
                        // UpdateAsync overload, after the batch of existing ones.
                        await _profileMaterialRepository.UpdateAsync(profileMaterial);
                    }
                }
            }
        }
    }
}
