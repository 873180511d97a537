/*
 * Pushes settings changes to connected SignalR clients and manages which SignalR groups a
 * connection belongs to. Hub callers join or leave per-kind groups whose names HubTopics builds
 * from the caller's company and user ids; plastics, composites, printers and profiles join both a
 * user-scoped and a company-wide group, while projects join only the user-scoped one. Each On...
 * method either maps an entity to a DTO with an injected mapper or forwards ids and a
 * base/override pair unchanged. It then calls the matching strongly typed ISettingsHubClient
 * method on the group built from the entity's own CompanyId and UserId.
 */
namespace Aura.Monolith.Infrastructure.Hub;

using System.Linq;
using Aura.API.Contract;
using Aura.Models.DTO.Settings;
using Aura.Monolith.API.Contract.HubClient;
using Aura.Monolith.Domain.Entities;
using Aura.Monolith.Domain.Hub;
using Aura.Monolith.Domain.Mappers;
using Aura.Util.Hubs;
using Aura2.Aura.Models.Enums;
using Microsoft.AspNetCore.SignalR;

/// <summary>
/// HubContext and the AddToGroup, AddToGroups, DeleteFromGroup and DeleteFromGroups helpers come
/// from BaseHubService. This class adds only readonly mapper fields and no mutable state of its
/// own, so each method depends only on its arguments and the injected collaborators.
/// </summary>
public class SettingsHubService : BaseHubService<SettingsHub, ISettingsHubClient>, ISettingsHubService
{
    /// <summary>
    /// The mappers turn domain entities into the DTOs the client interface expects. They are used
    /// only by the create methods and the whole-entity update methods. Deletes and per-field
    /// updates forward ids and raw values without mapping.
    /// </summary>
    private readonly ProjectMapper _projectMapper;
    private readonly PlasticMapper _plasticMapper;
    private readonly CompositeMapper _compositeMapper;
    private readonly ExtruderCMapper _extruderCMapper;
    private readonly ExtruderPMapper _extruderPMapper;
    private readonly PrinterPropertiesMapper _printerMapper;
    /// <summary>
    /// _profileMapper feeds three client calls: ReceiveCreateProfile, ReceiveUpdateProfile and
    /// ReceiveUpdateProfileSetup. All three receive the same mapped shape, so a change to this
    /// mapper's output reaches every one of those handlers at once.
    /// </summary>
    private readonly ProfileMapper _profileMapper;
    private readonly ProfileMaterialMapper _profileMaterialMapper;
    /// <summary>
    /// _slotMapper is used for single create, single update and each element of a batch create.
    /// Single and batch slot messages therefore carry identically shaped items.
    /// </summary>
    private readonly SlotMapper _slotMapper;

    /// <summary>
    /// hubContext and hubConnectionStorage go straight to the base class, and the mappers are only
    /// stored. Construction performs no sends and no group changes; nothing reaches clients until
    /// one of the async methods below is awaited.
    /// </summary>
    public SettingsHubService(
        IHubContext<SettingsHub, ISettingsHubClient> hubContext,
        SettingsHubConnectionStorage hubConnectionStorage,
        ProjectMapper projectMapper,
        PlasticMapper plasticMapper,
        CompositeMapper compositeMapper,
        ExtruderCMapper extruderCMapper,
        ExtruderPMapper extruderPMapper,
        PrinterPropertiesMapper printerMapper,
        ProfileMapper profileMapper,
        ProfileMaterialMapper profileMaterialMapper,
        SlotMapper slotMapper)
        : base(hubContext, hubConnectionStorage)
    {
        _projectMapper = projectMapper;
        _plasticMapper = plasticMapper;
        _compositeMapper = compositeMapper;
        _extruderCMapper = extruderCMapper;
        _extruderPMapper = extruderPMapper;
        _printerMapper = printerMapper;
        _profileMapper = profileMapper;
        _profileMaterialMapper = profileMaterialMapper;
        _slotMapper = slotMapper;
    }

    #region Groups

    /// <summary>
    /// Puts the calling connection into the user-scoped project group only, because there is no
    /// company-wide project topic in this class. Project events therefore reach just the
    /// connections that joined with the same company and user pair. Both ids come from the caller's
    /// own context through AuthCompanyId and AuthUserId, not from a parameter.
    /// </summary>
    public async Task AddToProjectGroupAsync(HubCallerContext context)
    {
        await AddToGroup(context, HubTopics.Projects(context.AuthCompanyId(), context.AuthUserId()));
    }

    /// <summary>
    /// Must use exactly the same topic expression as AddToProjectGroupAsync. If the two diverge,
    /// the connection is removed from a group it never joined and stays in the one it did join.
    /// </summary>
    public async Task DeleteFromProjectGroupAsync(HubCallerContext context)
    {
        await DeleteFromGroup(context, HubTopics.Projects(context.AuthCompanyId(), context.AuthUserId()));
    }

    /// <summary>
    /// Joins two groups in one call: the user-scoped plastics topic and the company-wide topic
    /// built from the company id alone. Every plastic send in this class addresses the two-argument
    /// topic. Which of the joined groups a notification reaches is decided by the string
    /// HubTopics.Plastics returns for the entity's CompanyId and UserId.
    /// </summary>
    public async Task AddToPlasticGroupAsync(HubCallerContext context)
    {
        await AddToGroups(context,
            HubTopics.Plastics(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Plastics(context.AuthCompanyId()));
    }

    /// <summary>
    /// Leaves both plastic groups. The topic pair must stay identical to AddToPlasticGroupAsync, or
    /// a connection added to the company-wide group is never removed from it.
    /// </summary>
    public async Task DeleteFromPlasticGroupAsync(HubCallerContext context)
    {
        await DeleteFromGroups(context,
            HubTopics.Plastics(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Plastics(context.AuthCompanyId()));
    }

    /// <summary>
    /// Same two-group pattern as plastics, applied to the Composites topics for the caller's
    /// company and user. One call to the inherited AddToGroups covers both.
    /// </summary>
    public async Task AddToCompositeGroupAsync(HubCallerContext context)
    {
        await AddToGroups(context,
            HubTopics.Composites(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Composites(context.AuthCompanyId()));
    }

    /// <summary>
    /// Removes the connection from the user-scoped and company-wide composite groups through one
    /// call to DeleteFromGroups, mirroring the join exactly.
    /// </summary>
    public async Task DeleteFromCompositeGroupAsync(HubCallerContext context)
    {
        await DeleteFromGroups(context,
            HubTopics.Composites(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Composites(context.AuthCompanyId()));
    }

    /// <summary>
    /// Printer subscribers join the PrinterProperties topics, and every ExtruderC, ExtruderP and
    /// Slot event below is also sent on those topics. Joining here is therefore the only way to
    /// receive extruder and slot notifications; no separate group method exists for them.
    /// </summary>
    public async Task AddToPrinterGroupAsync(HubCallerContext context)
    {
        await AddToGroups(context,
            HubTopics.PrinterProperties(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.PrinterProperties(context.AuthCompanyId()));
    }

    /// <summary>
    /// Leaving the printer groups also stops extruder and slot notifications for this connection,
    /// since all of them share these two topics.
    /// </summary>
    public async Task DeleteFromPrinterGroupAsync(HubCallerContext context)
    {
        await DeleteFromGroups(context,
            HubTopics.PrinterProperties(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.PrinterProperties(context.AuthCompanyId()));
    }

    /// <summary>
    /// Profile groups also deliver ProfileMaterial events, which are sent on the Profiles topic. A
    /// connection that joins here receives both profile and profile-material messages.
    /// </summary>
    public async Task AddToProfileGroupAsync(HubCallerContext context)
    {
        await AddToGroups(context,
            HubTopics.Profiles(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Profiles(context.AuthCompanyId()));
    }

    /// <summary>
    /// Removes the connection from both Profiles topics, which ends profile and profile-material
    /// notifications for it together.
    /// </summary>
    public async Task DeleteFromProfileGroupAsync(HubCallerContext context)
    {
        await DeleteFromGroups(context,
            HubTopics.Profiles(context.AuthCompanyId(), context.AuthUserId()),
            HubTopics.Profiles(context.AuthCompanyId()));
    }

    #endregion

    #region On Create

    /// <summary>
    /// Routes by the project's own CompanyId and UserId, not by whoever triggered the change. Any
    /// connection that joined that user's project group receives the DTO, including other sessions
    /// of the same user. Map runs before the send, so if mapping throws, nothing is delivered.
    /// </summary>
    public async Task OnCreateProjectAsync(Project project)
    {
        await HubContext.Clients
            .Group(HubTopics.Projects(project.CompanyId, project.UserId))
            .ReceiveCreateProject(_projectMapper.Map(project));
    }

    /// <summary>
    /// The awaited send targets one SignalR group. An empty group is not an error in SignalR, so
    /// the call completes without delivering anything. Exceptions from mapping or sending propagate
    /// to the caller.
    /// </summary>
    public async Task OnCreatePlasticAsync(Plastic plastic)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(plastic.CompanyId, plastic.UserId))
            .ReceiveCreatePlastic(_plasticMapper.Map(plastic));
    }

    /// <summary>
    /// The composite DTO comes from _compositeMapper, the same mapper OnUpdateCompositeAsync uses.
    /// Created and updated composites therefore reach clients in one shape.
    /// </summary>
    public async Task OnCreateCompositeAsync(Composite composite)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(composite.CompanyId, composite.UserId))
            .ReceiveCreateComposite(_compositeMapper.Map(composite));
    }

    /// <summary>
    /// ExtruderP creates travel on the PrinterProperties topic rather than a topic of their own, so
    /// they arrive only at connections that joined the printer groups.
    /// </summary>
    public async Task OnCreateExtruderPAsync(ExtruderP extruderP)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(extruderP.CompanyId, extruderP.UserId))
            .ReceiveCreateExtruderP(_extruderPMapper.Map(extruderP));
    }

    /// <summary>
    /// Single-item counterpart of OnCreateExtruderCsAsync. Clients receive ReceiveCreateExtruderC
    /// here and ReceiveCreateExtruderCs for a batch, so they need a handler for each to see every
    /// created ExtruderC.
    /// </summary>
    public async Task OnCreateExtruderCAsync(ExtruderC extruderC)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(extruderC.CompanyId, extruderC.UserId))
            .ReceiveCreateExtruderC(_extruderCMapper.Map(extruderC));
    }

    /// <summary>
    /// PrinterProperties is mapped by _printerMapper and delivered as ReceiveCreatePrinter on the
    /// same topic that carries extruder and slot events.
    /// </summary>
    public async Task OnCreatePrinterAsync(PrinterProperties printerProperties)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(printerProperties.CompanyId, printerProperties.UserId))
            .ReceiveCreatePrinter(_printerMapper.Map(printerProperties));
    }

    /// <summary>
    /// Profile create goes to the Profiles topic of the profile's scope, with the payload produced
    /// by _profileMapper.
    /// </summary>
    public async Task OnCreateProfileAsync(Profile profile)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(profile.CompanyId, profile.UserId))
            .ReceiveCreateProfile(_profileMapper.Map(profile));
    }

    /// <summary>
    /// Single slot create, routed on the PrinterProperties topic by the slot's CompanyId and UserId
    /// and mapped by the same mapper as the batch path.
    /// </summary>
    public async Task OnCreateSlotAsync(Slot slot)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(slot.CompanyId, slot.UserId))
            .ReceiveCreateSlot(_slotMapper.Map(slot));
    }

    /// <summary>
    /// A profile material lands on the Profiles topic, and the client method is ReceiveCreatePM. A
    /// strongly typed SignalR client sends the interface method name as the wire method name.
    /// Renaming ReceiveCreatePM in ISettingsHubClient therefore changes what clients must listen
    /// for.
    /// </summary>
    public async Task OnCreateProfileMaterialAsync(ProfileMaterial profileMaterial)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(profileMaterial.CompanyId, profileMaterial.UserId))
            .ReceiveCreatePM(_profileMaterialMapper.Map(profileMaterial));
    }

    /// <summary>
    /// Batch create sends one message carrying all mapped items instead of one message per item.
    /// The group comes from the first element only, so every item is expected to share its
    /// CompanyId and UserId. An item from another scope would still be delivered to the first
    /// item's group. Any, First and Select each start their own enumeration, so a lazy query passed
    /// in runs up to three times.
    /// </summary>
    public async Task OnCreateExtruderCsAsync(IEnumerable<ExtruderC> extruderCs)
    {
        // An empty sequence ends here and produces no ReceiveCreateExtruderCs call. The check also
        // keeps First from throwing on empty input. A list of three items sends one call holding
        // three DTOs.
        if (!extruderCs.Any())
            return;

        var first = extruderCs.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveCreateExtruderCs(new ExtruderCDTOs(extruderCs
                .Select(a => _extruderCMapper.Map(a)).ToList()));
    }

    /// <summary>
    /// Same batch rule as OnCreateExtruderCsAsync, applied to ExtruderP items: skip on empty, route
    /// by the first item, then send one ExtruderPDTOs message.
    /// </summary>
    public async Task OnCreateExtruderPsAsync(IEnumerable<ExtruderP> extruderPs)
    {
        // Returning early on empty also avoids sending an ExtruderPDTOs with no entries to a group
        // that could not be determined, since there is no first item to take ids from.
        if (!extruderPs.Any())
            return;

        var first = extruderPs.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveCreateExtruderPs(new ExtruderPDTOs(extruderPs
                .Select(a => _extruderPMapper.Map(a)).ToList()));
    }

    /// <summary>
    /// Batch slot create. The single-slot path uses ReceiveCreateSlot, while this one uses
    /// ReceiveCreateSlots with a SlotDTOs wrapper. All slots must share the first slot's company
    /// and user for the message to reach the right group.
    /// </summary>
    public async Task OnCreateSlotsAsync(IEnumerable<Slot> slots)
    {
        if (!slots.Any())
            return;

        var first = slots.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveCreateSlots(new SlotDTOs(slots
                .Select(a => _slotMapper.Map(a)).ToList()));
    }

    /// <summary>
    /// The profile material batch goes to the Profiles topic of the first item, through the client
    /// method ReceiveCreatePMs. With two materials of one user, the client gets a single
    /// ProfileMaterialDTOs holding two entries. An empty pms sends nothing.
    /// </summary>
    public async Task OnCreateProfileMaterialsAsync(IEnumerable<ProfileMaterial> pms)
    {
        if (!pms.Any())
            return;

        var first = pms.First();

        await HubContext.Clients
            .Group(HubTopics.Profiles(first.CompanyId, first.UserId))
            .ReceiveCreatePMs(new ProfileMaterialDTOs(pms
                .Select(a => _profileMaterialMapper.Map(a)).ToList()));
    }

    #endregion

    #region On Delete

    /// <summary>
    /// Projects are the only kind whose delete takes the id and its scope as three separate Guids.
    /// Clients receive just the project Guid, not a ScopedId, so project delete handlers match on a
    /// bare id.
    /// </summary>
    public async Task OnDeleteProjectAsync(Guid id, Guid companyId, Guid userId)
    {
        await HubContext.Clients
            .Group(HubTopics.Projects(companyId, userId))
            .ReceiveDeleteProject(id);
    }

    /// <summary>
    /// The ScopedId does two jobs here. Its CompanyId and UserId pick the group, and the whole
    /// ScopedId is also the payload, so clients receive the scope along with the id.
    /// </summary>
    public async Task OnDeletePlasticAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveDeletePlastic(id);
    }

    /// <summary>
    /// Composite delete follows the plastic delete pattern on the Composites topic, forwarding the
    /// ScopedId unchanged.
    /// </summary>
    public async Task OnDeleteCompositeAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveDeleteComposite(id);
    }

    /// <summary>
    /// ExtruderP deletes go to printer subscribers, the same topic their creates and updates use,
    /// so a client sees the full lifecycle on one subscription.
    /// </summary>
    public async Task OnDeleteExtruderPAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveDeleteExtruderP(id);
    }

    /// <summary>
    /// ExtruderC delete is routed by the id's scope on the PrinterProperties topic. No mapper is
    /// involved because only the id is sent.
    /// </summary>
    public async Task OnDeleteExtruderCAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveDeleteExtruderC(id);
    }

    /// <summary>
    /// Only the printer's ScopedId is sent; nothing about its extruders or slots is included. Their
    /// removal is announced only when the caller also invokes their own delete methods.
    /// </summary>
    public async Task OnDeletePrinterAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveDeletePrinter(id);
    }

    /// <summary>
    /// Profile delete reaches the Profiles groups and carries the ScopedId as payload.
    /// </summary>
    public async Task OnDeleteProfileAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveDeleteProfile(id);
    }

    /// <summary>
    /// Slot delete shares the PrinterProperties topic with printer and extruder events.
    /// </summary>
    public async Task OnDeleteSlotAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveDeleteSlot(id);
    }

    /// <summary>
    /// Profile material delete uses PM in both the service and client method names and is routed on
    /// the Profiles topic.
    /// </summary>
    public async Task OnDeletePMAsync(ScopedId id)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveDeletePM(id);
    }

    /// <summary>
    /// Batch delete forwards the list as given as the payload and routes by the first id's
    /// CompanyId and UserId, so all ids are expected to belong to that scope. An empty list returns
    /// before First is called and before any send.
    /// </summary>
    public async Task OnDeleteExtrudersPAsync(List<ScopedId> ids)
    {
        if (!ids.Any())
            return;

        var first = ids.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveDeleteExtrudersP(ids);
    }

    /// <summary>
    /// ExtruderC batch delete calls ReceiveDeleteExtrudersC, with the plural in the middle, while
    /// the create side calls ReceiveCreateExtruderCs. Clients must match each name exactly.
    /// </summary>
    public async Task OnDeleteExtrudersCAsync(List<ScopedId> ids)
    {
        if (!ids.Any())
            return;

        var first = ids.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveDeleteExtrudersC(ids);
    }

    /// <summary>
    /// Slot batch delete follows the same rule: no send on empty, otherwise one ReceiveDeleteSlots
    /// message to the first id's printer group.
    /// </summary>
    public async Task OnDeleteSlotsAsync(List<ScopedId> ids)
    {
        if (!ids.Any())
            return;

        var first = ids.First();

        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(first.CompanyId, first.UserId))
            .ReceiveDeleteSlots(ids);
    }

    /// <summary>
    /// Profile material batch delete is routed on the Profiles topic of the first id. Example:
    /// three ids of one user produce one ReceiveDeletePMs call carrying all three.
    /// </summary>
    public async Task OnDeletePMsAsync(List<ScopedId> ids)
    {
        if (!ids.Any())
            return;

        var first = ids.First();

        await HubContext.Clients
            .Group(HubTopics.Profiles(first.CompanyId, first.UserId))
            .ReceiveDeletePMs(ids);
    }

    #endregion

    #region On Update

    /// <summary>
    /// Whole-entity update carries the full mapped DTO. The per-field methods further down send
    /// only one base/override pair and never touch a mapper.
    /// </summary>
    public async Task OnUpdatePlasticAsync(Plastic plastic)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(plastic.CompanyId, plastic.UserId))
            .ReceiveUpdatePlastic(_plasticMapper.Map(plastic));
    }

    /// <summary>
    /// Composite full update reuses _compositeMapper, so its payload matches the one sent on
    /// create.
    /// </summary>
    public async Task OnUpdateCompositeAsync(Composite composite)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(composite.CompanyId, composite.UserId))
            .ReceiveUpdateComposite(_compositeMapper.Map(composite));
    }

    /// <summary>
    /// ExtruderP full update goes to the PrinterProperties topic of the entity's own scope.
    /// </summary>
    public async Task OnUpdateExtruderPAsync(ExtruderP extruderP)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(extruderP.CompanyId, extruderP.UserId))
            .ReceiveUpdateExtruderP(_extruderPMapper.Map(extruderP));
    }

    /// <summary>
    /// ExtruderC full update is mapped once and sent to the printer groups of its company and user.
    /// </summary>
    public async Task OnUpdateExtruderCAsync(ExtruderC extruderC)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(extruderC.CompanyId, extruderC.UserId))
            .ReceiveUpdateExtruderC(_extruderCMapper.Map(extruderC));
    }

    /// <summary>
    /// Printer full update shares _printerMapper with the create path, so the client receives the
    /// same DTO type in both handlers.
    /// </summary>
    public async Task OnUpdatePrinterAsync(PrinterProperties printerProperties)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(printerProperties.CompanyId, printerProperties.UserId))
            .ReceiveUpdatePrinter(_printerMapper.Map(printerProperties));
    }

    /// <summary>
    /// Profile update and profile setup update send the same mapped DTO to the same group. They
    /// differ only in the client method, so clients tell the two events apart by which handler
    /// runs.
    /// </summary>
    public async Task OnUpdateProfileAsync(Profile profile)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(profile.CompanyId, profile.UserId))
            .ReceiveUpdateProfile(_profileMapper.Map(profile));
    }

    /// <summary>
    /// Uses ReceiveUpdateProfileSetup instead of ReceiveUpdateProfile. The payload is identical, so
    /// choosing between the two methods is how the caller signals which kind of change happened.
    /// </summary>
    public async Task OnUpdateProfileSetupAsync(Profile profile)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(profile.CompanyId, profile.UserId))
            .ReceiveUpdateProfileSetup(_profileMapper.Map(profile));
    }

    /// <summary>
    /// Slot full update goes to the PrinterProperties topic and uses the same mapper as slot
    /// create.
    /// </summary>
    public async Task OnUpdateSlotAsync(Slot slot)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(slot.CompanyId, slot.UserId))
            .ReceiveUpdateSlot(_slotMapper.Map(slot));
    }

    #endregion

    #region On Update Embedded Fields

    #region Composite

    /// <summary>
    /// Each composite per-field update sends the ScopedId plus the field's base value and a
    /// nullable override, with no mapping. The override is forwarded as given, so a null reaches
    /// clients as null. Routing uses the Composites topic of the id's scope.
    /// </summary>
    public async Task OnUpdateCompositeNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeName(id, @base, @override);
    }

    /// <summary>
    /// String field update. Example: base "A" with no override arrives as (id, "A", null); setting
    /// an override "B" arrives as (id, "A", "B").
    /// </summary>
    public async Task OnUpdateCompositeFiberNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFiberName(id, @base, @override);
    }

    /// <summary>
    /// The fibre type is a free string here, not an enum, so any value the caller passes is
    /// forwarded without validation.
    /// </summary>
    public async Task OnUpdateCompositeFiberTypeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFiberType(id, @base, @override);
    }

    public async Task OnUpdateCompositeFiberManufacturerAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFiberManufacturer(id, @base, @override);
    }

    /// <summary>
    /// The plastic name of a composite is announced on the Composites topic, not the Plastics one.
    /// Plastic subscribers that did not join the composite groups do not see it.
    /// </summary>
    public async Task OnUpdateCompositePlasticNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticName(id, @base, @override);
    }

    public async Task OnUpdateCompositePlasticTypeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticType(id, @base, @override);
    }

    public async Task OnUpdateCompositePlasticManufacturerAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticManufacturer(id, @base, @override);
    }

    /// <summary>
    /// Color is passed as a string in whatever form the caller supplies; this method does not parse
    /// or normalise it.
    /// </summary>
    public async Task OnUpdateCompositeColorAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeColor(id, @base, @override);
    }

    /// <summary>
    /// Double fields keep their CLR type end to end. A client handler for this call must accept
    /// fractional values, unlike the int-typed temperature calls.
    /// </summary>
    public async Task OnUpdateCompositeFiberDiameterAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFiberDiameter(id, @base, @override);
    }

    public async Task OnUpdateCompositePlasticDiameterAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticDiameter(id, @base, @override);
    }

    /// <summary>
    /// ExtrusionMultiplierP is a double with a nullable double override. Example: base 1.0 and
    /// override 0.95 arrive as (id, 1.0, 0.95).
    /// </summary>
    public async Task OnUpdateCompositeExtrusionMultiplierPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeExtrusionMultiplierP(id, @base, @override);
    }

    /// <summary>
    /// Temperatures are ints on this path, so a fractional temperature cannot be passed through
    /// this method.
    /// </summary>
    public async Task OnUpdateCompositeTemperaturePrintAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeTemperaturePrint(id, @base, @override);
    }

    /// <summary>
    /// Boolean fields use bool? for the override, so three states reach the client: true, false or
    /// null.
    /// </summary>
    public async Task OnUpdateCompositeEnablePreheatAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeEnablePreheat(id, @base, @override);
    }

    public async Task OnUpdateCompositeTemperaturePreheatAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeTemperaturePreheat(id, @base, @override);
    }

    /// <summary>
    /// Bed temperature is an int like the other composite temperatures and is routed the same way.
    /// </summary>
    public async Task OnUpdateCompositeBedTemperatureAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeBedTemperature(id, @base, @override);
    }

    public async Task OnUpdateCompositeChamberTemperatureAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeChamberTemperature(id, @base, @override);
    }

    public async Task OnUpdateCompositeTemperatureWaitAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeTemperatureWait(id, @base, @override);
    }

    public async Task OnUpdateCompositeFirstLayersHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFirstLayersHeight(id, @base, @override);
    }

    /// <summary>
    /// The TemperatureOnFLs value is an int pair; FL is kept as named in the client method
    /// ReceiveUpdateCompositeTemperatureOnFLs.
    /// </summary>
    public async Task OnUpdateCompositeTemperatureOnFLsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeTemperatureOnFLs(id, @base, @override);
    }

    public async Task OnUpdateCompositeBedTemperatureOnFLsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeBedTemperatureOnFLs(id, @base, @override);
    }

    /// <summary>
    /// The print cooling flag shares the bool/bool? shape. Example: base true with override false
    /// arrives as (id, true, false).
    /// </summary>
    public async Task OnUpdateCompositeEnablePrintCoolingAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeEnablePrintCooling(id, @base, @override);
    }

    /// <summary>
    /// Fan speeds are ints here, including this regular speed and the FirstLayersFanSpeed below,
    /// while FirstLayersFanHeight is a double.
    /// </summary>
    public async Task OnUpdateCompositeRegularFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeRegularFanSpeed(id, @base, @override);
    }

    public async Task OnUpdateCompositeFirstLayersFanHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFirstLayersFanHeight(id, @base, @override);
    }

    public async Task OnUpdateCompositeFirstLayersFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFirstLayersFanSpeed(id, @base, @override);
    }

    /// <summary>
    /// Retraction lengths are doubles for travel and for tool change alike; each has its own client
    /// method.
    /// </summary>
    public async Task OnUpdateCompositeRetractionLengthOnTravelAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeRetractionLengthOnTravel(id, @base, @override);
    }

    public async Task OnUpdateCompositeRetractionLengthOnToolChangeAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeRetractionLengthOnToolChange(id, @base, @override);
    }

    /// <summary>
    /// ExtrusionSpeedP is an int, whereas ExtraLengthP below is a double, so the P-suffixed
    /// composite fields do not share one numeric type.
    /// </summary>
    public async Task OnUpdateCompositeExtrusionSpeedPAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeExtrusionSpeedP(id, @base, @override);
    }

    public async Task OnUpdateCompositeExtraLengthPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeExtraLengthP(id, @base, @override);
    }

    public async Task OnUpdateCompositeExtraLengthPOnToolChangeAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeExtraLengthPOnToolChange(id, @base, @override);
    }

    public async Task OnUpdateCompositeRetractionSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeRetractionSpeed(id, @base, @override);
    }

    /// <summary>
    /// The service method is named ExtrusionSpeedF, but the client method called is
    /// ReceiveUpdateCompositeExtraSpeedF. Clients must listen under the client name, because the
    /// interface method name is what travels on the wire.
    /// </summary>
    public async Task OnUpdateCompositeExtrusionSpeedFAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeExtraSpeedF(id, @base, @override);
    }

    /// <summary>
    /// ZHopF is a double; the PauseAdhesion variant below has its own client method with the same
    /// shape.
    /// </summary>
    public async Task OnUpdateCompositeZHopFAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeZHopF(id, @base, @override);
    }

    public async Task OnUpdateCompositeZHopFPauseAdhesionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeZHopFPauseAdhesion(id, @base, @override);
    }

    public async Task OnUpdateCompositeFinishIroningDistanceAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFinishIroningDistance(id, @base, @override);
    }

    public async Task OnUpdateCompositeLinearDensityAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeLinearDensity(id, @base, @override);
    }

    /// <summary>
    /// Cost per spool is sent as a double, so currency amounts arrive as floating-point values.
    /// </summary>
    public async Task OnUpdateCompositeCostPerSpoolAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeCostPerSpool(id, @base, @override);
    }

    public async Task OnUpdateCompositeFiberSpoolLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeFiberSpoolLength(id, @base, @override);
    }

    public async Task OnUpdateCompositePrimingLineHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePrimingLineHeight(id, @base, @override);
    }

    /// <summary>
    /// The plastic density of a composite is reported on the Composites topic with a double base
    /// and a nullable override.
    /// </summary>
    public async Task OnUpdateCompositePlasticDensityAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticDensity(id, @base, @override);
    }

    public async Task OnUpdateCompositePlasticCostPerSpoolAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticCostPerSpool(id, @base, @override);
    }

    public async Task OnUpdateCompositePlasticSpoolWeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositePlasticSpoolWeight(id, @base, @override);
    }

    /// <summary>
    /// Description is free text passed through in a single message with a nullable override.
    /// </summary>
    public async Task OnUpdateCompositeDescriptionAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeDescription(id, @base, @override);
    }

    /// <summary>
    /// Version updates send only the base value. There is no override parameter, so clients receive
    /// two arguments instead of three.
    /// </summary>
    public async Task OnUpdateCompositeVersionAsync(ScopedId id, int @base)
    {
        await HubContext.Clients
            .Group(HubTopics.Composites(id.CompanyId, id.UserId))
            .ReceiveUpdateCompositeVersion(id, @base);
    }

    #endregion

    #region ExtruderC

    /// <summary>
    /// ExtruderC field updates share the PrinterProperties topic with printers, ExtruderP and
    /// slots. A printer subscriber receives them without joining any extruder-specific group.
    /// </summary>
    public async Task OnUpdateExtruderCNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCName(id, @base, @override);
    }

    /// <summary>
    /// Offsets X, Y and Z are three separate calls, so changing all three produces three messages,
    /// one after another, each awaited.
    /// </summary>
    public async Task OnUpdateExtruderCOffsetXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCOffsetX(id, @base, @override);
    }

    public async Task OnUpdateExtruderCOffsetYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCOffsetY(id, @base, @override);
    }

    public async Task OnUpdateExtruderCOffsetZAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCOffsetZ(id, @base, @override);
    }

    /// <summary>
    /// Cut distance is a double forwarded unchanged with its nullable override.
    /// </summary>
    public async Task OnUpdateExtruderCCutDistanceAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCCutDistance(id, @base, @override);
    }

    public async Task OnUpdateExtruderCFiberRestartLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCFiberRestartLength(id, @base, @override);
    }

    /// <summary>
    /// Heat-up speed is a double for ExtruderC, the same type as the ExtruderP and printer heat-up
    /// speeds.
    /// </summary>
    public async Task OnUpdateExtruderCHeatupSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCHeatupSpeed(id, @base, @override);
    }

    /// <summary>
    /// FanIndex is an int with a nullable int override, sent unchanged. Example: base 0 with
    /// override 1 arrives as (id, 0, 1).
    /// </summary>
    public async Task OnUpdateExtruderCFanIndexAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCFanIndex(id, @base, @override);
    }

    /// <summary>
    /// HasFan sends base and override flags separately; the index above travels in its own message,
    /// not in this one.
    /// </summary>
    public async Task OnUpdateExtruderCHasFanAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCHasFan(id, @base, @override);
    }

    /// <summary>
    /// CutCode is a string and may be multi-line; it is sent whole in one message.
    /// </summary>
    public async Task OnUpdateExtruderCCutCodeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCCutCode(id, @base, @override);
    }

    /// <summary>
    /// The contact radius and its Extended variant are separate doubles with separate client
    /// methods.
    /// </summary>
    public async Task OnUpdateExtruderCNozzleContactRadiusAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCNozzleContactRadius(id, @base, @override);
    }

    public async Task OnUpdateExtruderCNozzleContactRadiusExtendedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderCNozzleContactRadiusExtended(id, @base, @override);
    }

    #endregion

    #region ExtruderP

    /// <summary>
    /// ExtruderP field updates mirror the ExtruderC ones and go to the same PrinterProperties topic
    /// of the id's scope.
    /// </summary>
    public async Task OnUpdateExtruderPNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPName(id, @base, @override);
    }

    public async Task OnUpdateExtruderPOffsetXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPOffsetX(id, @base, @override);
    }

    public async Task OnUpdateExtruderPOffsetYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPOffsetY(id, @base, @override);
    }

    public async Task OnUpdateExtruderPOffsetZAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPOffsetZ(id, @base, @override);
    }

    /// <summary>
    /// Nozzle diameter is a double with a nullable override; no range is enforced here.
    /// </summary>
    public async Task OnUpdateExtruderPNozzleDiameterAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPNozzleDiameter(id, @base, @override);
    }

    public async Task OnUpdateExtruderPHeatupSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPHeatupSpeed(id, @base, @override);
    }

    /// <summary>
    /// HasFan for ExtruderP uses its own client method, distinct from the ExtruderC one, although
    /// both reach the same group.
    /// </summary>
    public async Task OnUpdateExtruderPHasFanAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPHasFan(id, @base, @override);
    }

    /// <summary>
    /// FanIndex travels as an int pair on the printer topic.
    /// </summary>
    public async Task OnUpdateExtruderPFanIndexAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateExtruderPFanIndex(id, @base, @override);
    }

    #endregion

    #region Plastic

    /// <summary>
    /// Plastic field updates go to the Plastics topic. Like composites, each sends a ScopedId with
    /// a base value and a nullable override.
    /// </summary>
    public async Task OnUpdatePlasticNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticName(id, @base, @override);
    }

    /// <summary>
    /// The field is named PlasticType on a Plastic, which is why the word is doubled in both the
    /// service and client method names.
    /// </summary>
    public async Task OnUpdatePlasticPlasticTypeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticPlasticType(id, @base, @override);
    }

    public async Task OnUpdatePlasticManufacturerAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticManufacturer(id, @base, @override);
    }

    public async Task OnUpdatePlasticColorAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticColor(id, @base, @override);
    }

    /// <summary>
    /// Filament diameter is a double. Example: base 1.75 with override null arrives as (id, 1.75,
    /// null).
    /// </summary>
    public async Task OnUpdatePlasticFilamentDiameterAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticFilamentDiameter(id, @base, @override);
    }

    public async Task OnUpdatePlasticExtrusionMultiplierPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticExtrusionMultiplierP(id, @base, @override);
    }

    /// <summary>
    /// Print temperature is an int, like the other plastic temperatures in this group.
    /// </summary>
    public async Task OnUpdatePlasticTemperaturePrintAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticTemperaturePrint(id, @base, @override);
    }

    public async Task OnUpdatePlasticTemperatureOnFLsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticTemperatureOnFLs(id, @base, @override);
    }

    public async Task OnUpdatePlasticTemperatureWaitAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticTemperatureWait(id, @base, @override);
    }

    /// <summary>
    /// EnablePreheat is a bool pair; the preheat temperature itself comes in a separate int message
    /// below.
    /// </summary>
    public async Task OnUpdatePlasticEnablePreheatAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticEnablePreheat(id, @base, @override);
    }

    public async Task OnUpdatePlasticTemperaturePreheatAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticTemperaturePreheat(id, @base, @override);
    }

    public async Task OnUpdatePlasticBedTemperatureAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticBedTemperature(id, @base, @override);
    }

    /// <summary>
    /// Chamber temperature is an int with a nullable int override, routed on the Plastics topic.
    /// </summary>
    public async Task OnUpdatePlasticChamberTemperatureAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticChamberTemperature(id, @base, @override);
    }

    public async Task OnUpdatePlasticBedTemperatureOnFLsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticBedTemperatureOnFLs(id, @base, @override);
    }

    public async Task OnUpdatePlasticFirstLayersHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticFirstLayersHeight(id, @base, @override);
    }

    /// <summary>
    /// Retraction speed is an int, while the retraction lengths that follow are doubles.
    /// </summary>
    public async Task OnUpdatePlasticRetractionSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRetractionSpeed(id, @base, @override);
    }

    public async Task OnUpdatePlasticRetractionLengthOnTravelAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRetractionLengthOnTravel(id, @base, @override);
    }

    public async Task OnUpdatePlasticRetractionLengthOnToolChangeAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRetractionLengthOnToolChange(id, @base, @override);
    }

    /// <summary>
    /// The NoCrossing and OnCrossing minimum travel distances are two doubles, each with its own
    /// client method.
    /// </summary>
    public async Task OnUpdatePlasticRetractMinimumTravelNoCrossingAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRetractMinimumTravelNoCrossing(id, @base, @override);
    }

    public async Task OnUpdatePlasticRetractMinimumTravelOnCrossingAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRetractMinimumTravelOnCrossing(id, @base, @override);
    }

    /// <summary>
    /// Coast length is a double pair forwarded as given.
    /// </summary>
    public async Task OnUpdatePlasticCoastAtEndLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticCoastAtEndLength(id, @base, @override);
    }

    public async Task OnUpdatePlasticWipeNozzleLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticWipeNozzleLength(id, @base, @override);
    }

    /// <summary>
    /// ExtrusionSpeedP is an int for plastics as for composites; ExtraLengthP and its tool-change
    /// variant are doubles.
    /// </summary>
    public async Task OnUpdatePlasticExtrusionSpeedPAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticExtrusionSpeedP(id, @base, @override);
    }

    public async Task OnUpdatePlasticExtraLengthPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticExtraLengthP(id, @base, @override);
    }

    public async Task OnUpdatePlasticExtraLengthPOnToolChangeAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticExtraLengthPOnToolChange(id, @base, @override);
    }

    /// <summary>
    /// The client method is ReceiveUpdatePlasticZhopP, with a lower-case h, while the composite
    /// equivalent is ReceiveUpdateCompositeZHopF; client handler names must match each exactly.
    /// </summary>
    public async Task OnUpdatePlasticZhopPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticZhopP(id, @base, @override);
    }

    public async Task OnUpdatePlasticEnablePrintCoolingAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticEnablePrintCooling(id, @base, @override);
    }

    public async Task OnUpdatePlasticFirstLayersFanHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticFirstLayersFanHeight(id, @base, @override);
    }

    /// <summary>
    /// The first-layers fan speed, regular speed and maximum speed are all ints sent in separate
    /// messages.
    /// </summary>
    public async Task OnUpdatePlasticFirstLayersFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticFirstLayersFanSpeed(id, @base, @override);
    }

    public async Task OnUpdatePlasticRegularFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticRegularFanSpeed(id, @base, @override);
    }

    public async Task OnUpdatePlasticMaximumFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticMaximumFanSpeed(id, @base, @override);
    }

    /// <summary>
    /// Layer time for maximum cooling is an int, so the client receives a whole-number value.
    /// </summary>
    public async Task OnUpdatePlasticLayerTimeForMaxCoolingAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticLayerTimeForMaxCooling(id, @base, @override);
    }

    /// <summary>
    /// Max volumetric speed is a double forwarded without conversion.
    /// </summary>
    public async Task OnUpdatePlasticMaxVolumetricSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticMaxVolumetricSpeed(id, @base, @override);
    }

    /// <summary>
    /// This flag enables a behaviour whose minimum speed is the double sent by the next method.
    /// </summary>
    public async Task OnUpdatePlasticEnableSlowDownAtShortPrintTimeLayerAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticEnableSlowDownAtShortPrintTimeLayer(id, @base, @override);
    }

    public async Task OnUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayerAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticMinPrintSpeedForSlowDownAtShortPrintTimeLayer(id, @base, @override);
    }

    /// <summary>
    /// Density, cost per spool and spool weight are doubles, matching the plastic fields on
    /// composites.
    /// </summary>
    public async Task OnUpdatePlasticDensityAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticDensity(id, @base, @override);
    }

    public async Task OnUpdatePlasticCostPerSpoolAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticCostPerSpool(id, @base, @override);
    }

    public async Task OnUpdatePlasticSpoolWeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticSpoolWeight(id, @base, @override);
    }

    public async Task OnUpdatePlasticDescriptionAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticDescription(id, @base, @override);
    }

    /// <summary>
    /// Version updates send only the base int value.
    /// </summary>
    public async Task OnUpdatePlasticVersionAsync(ScopedId id, int @base)
    {
        await HubContext.Clients
            .Group(HubTopics.Plastics(id.CompanyId, id.UserId))
            .ReceiveUpdatePlasticVersion(id, @base);
    }

    #endregion

    #region PrinterProperties

    /// <summary>
    /// Printer field updates go to the PrinterProperties topic, alongside extruder and slot events.
    /// </summary>
    public async Task OnUpdatePrinterNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterName(id, @base, @override);
    }

    /// <summary>
    /// Travel speeds XY and Z are ints, while area sizes and home positions below are doubles.
    /// </summary>
    public async Task OnUpdatePrinterTravelSpeedXYAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterTravelSpeedXY(id, @base, @override);
    }

    public async Task OnUpdatePrinterTravelSpeedZAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterTravelSpeedZ(id, @base, @override);
    }

    /// <summary>
    /// Area size X, Y and Z are separate calls with double values. Example: base 300.0 and override
    /// 250.0 arrive as (id, 300.0, 250.0).
    /// </summary>
    public async Task OnUpdatePrinterAreaSizeXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterAreaSizeX(id, @base, @override);
    }

    public async Task OnUpdatePrinterAreaSizeYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterAreaSizeY(id, @base, @override);
    }

    public async Task OnUpdatePrinterAreaSizeZAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterAreaSizeZ(id, @base, @override);
    }

    public async Task OnUpdatePrinterHomeXPositionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHomeXPosition(id, @base, @override);
    }

    public async Task OnUpdatePrinterHomeYPositionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHomeYPosition(id, @base, @override);
    }

    public async Task OnUpdatePrinterHomeZPositionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHomeZPosition(id, @base, @override);
    }

    /// <summary>
    /// HasHeatedChamber is a bool pair. The chamber index and heat-up speed travel in their own
    /// messages and are not tied to this one by the code here.
    /// </summary>
    public async Task OnUpdatePrinterHasHeatedChamberAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHasHeatedChamber(id, @base, @override);
    }

    /// <summary>
    /// HeatedChamberIndex is an int pair forwarded unchanged.
    /// </summary>
    public async Task OnUpdatePrinterHeatedChamberIndexAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHeatedChamberIndex(id, @base, @override);
    }

    public async Task OnUpdatePrinterChamberHeatupSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterChamberHeatupSpeed(id, @base, @override);
    }

    /// <summary>
    /// HasHeatedTable pairs with the double TableHeatupSpeed sent by the next method.
    /// </summary>
    public async Task OnUpdatePrinterHasHeatedTableAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterHasHeatedTable(id, @base, @override);
    }

    public async Task OnUpdatePrinterTableHeatupSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterTableHeatupSpeed(id, @base, @override);
    }

    public async Task OnUpdatePrinterAdditionalRetractAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterAdditionalRetract(id, @base, @override);
    }

    /// <summary>
    /// DoUnretractBeforeToolChange is a bool pair; ZLiftOnToolchange below is a double.
    /// </summary>
    public async Task OnUpdatePrinterDoUnretractBeforeToolChangeAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDoUnretractBeforeToolChange(id, @base, @override);
    }

    public async Task OnUpdatePrinterZLiftOnToolchangeAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterZLiftOnToolchange(id, @base, @override);
    }

    /// <summary>
    /// UseAccelerations is a bool pair. The acceleration values that follow arrive in their own
    /// messages whether or not this flag is set.
    /// </summary>
    public async Task OnUpdatePrinterUseAccelerationsAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterUseAccelerations(id, @base, @override);
    }

    /// <summary>
    /// The per-feature acceleration fields from here on are ints. The DefaultAcceleration X, Y, Z,
    /// E and Retract fields further down are doubles, so the two families need different numeric
    /// handlers on the client.
    /// </summary>
    public async Task OnUpdatePrinterInset0AccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterInset0Acceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterOverhangSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterOverhangSolidInfillAcceleration(id, @base, @override);
    }

    /// <summary>
    /// InsetXP is kept as named; this acceleration is an int like the others in the group.
    /// </summary>
    public async Task OnUpdatePrinterInsetXPAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterInsetXPAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterTopMostSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterTopMostSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterTopIntermediateSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterTopIntermediateSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterBottomIntermediateSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBottomIntermediateSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterBottomMostSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBottomMostSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterBridgeSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBridgeSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterBottomSolidInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBottomSolidInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterCellularInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterCellularInfillAcceleration(id, @base, @override);
    }

    /// <summary>
    /// The InsetXF and FiberInfill accelerations are int pairs with distinct client methods.
    /// </summary>
    public async Task OnUpdatePrinterInsetXFAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterInsetXFAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterFiberInfillAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterFiberInfillAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterWipeTowerAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterWipeTowerAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterFiberPreparationAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterFiberPreparationAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterSkirtAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterSkirtAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterBrimAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBrimAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterSupportIslandAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterSupportIslandAcceleration(id, @base, @override);
    }

    public async Task OnUpdatePrinterSupportIslandInterfaceAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterSupportIslandInterfaceAcceleration(id, @base, @override);
    }

    /// <summary>
    /// Regular acceleration is an int pair routed on the printer topic.
    /// </summary>
    public async Task OnUpdatePrinterRegularAccelerationAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterRegularAcceleration(id, @base, @override);
    }

    /// <summary>
    /// UseJerks is a bool pair; the Inset0 and Regular jerks below are ints, while the DefaultJerk
    /// axes are doubles.
    /// </summary>
    public async Task OnUpdatePrinterUseJerksAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterUseJerks(id, @base, @override);
    }

    public async Task OnUpdatePrinterInset0JerkAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterInset0Jerk(id, @base, @override);
    }

    public async Task OnUpdatePrinterRegularJerkAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterRegularJerk(id, @base, @override);
    }

    /// <summary>
    /// KinematicsType is sent as the enum value with a nullable enum override. Its wire encoding is
    /// set by the hub protocol configuration, so clients must understand every member the caller
    /// can pass.
    /// </summary>
    public async Task OnUpdatePrinterKinematicsTypeAsync(ScopedId id, KinematicsType @base, KinematicsType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterKinematicsType(id, @base, @override);
    }

    /// <summary>
    /// BlocksBufferSize is an int pair.
    /// </summary>
    public async Task OnUpdatePrinterBlocksBufferSizeAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterBlocksBufferSize(id, @base, @override);
    }

    /// <summary>
    /// DefaultAcceleration and DefaultJerk are doubles per axis: X, Y, Z and E, plus Retract for
    /// acceleration. Each axis is a separate message.
    /// </summary>
    public async Task OnUpdatePrinterDefaultAccelerationRetractAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultAccelerationRetract(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultAccelerationXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultAccelerationX(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultAccelerationYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultAccelerationY(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultAccelerationZAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultAccelerationZ(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultAccelerationEAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultAccelerationE(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultJerkXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultJerkX(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultJerkYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultJerkY(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultJerkZAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultJerkZ(id, @base, @override);
    }

    public async Task OnUpdatePrinterDefaultJerkEAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDefaultJerkE(id, @base, @override);
    }

    /// <summary>
    /// PostprocessorType is an enum pair, following the same pattern as KinematicsType.
    /// </summary>
    public async Task OnUpdatePrinterPostprocessorTypeAsync(ScopedId id, PostprocessorType @base, PostprocessorType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterPostprocessorType(id, @base, @override);
    }

    /// <summary>
    /// UseRelativeExtrusionDistances is a bool pair with a nullable override.
    /// </summary>
    public async Task OnUpdatePrinterUseRelativeExtrusionDistancesAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterUseRelativeExtrusionDistances(id, @base, @override);
    }

    /// <summary>
    /// Start and end GCode travel as plain strings, each whole in a single message, with a nullable
    /// override.
    /// </summary>
    public async Task OnUpdatePrinterStartGCodeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterStartGCode(id, @base, @override);
    }

    public async Task OnUpdatePrinterEndGCodeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterEndGCode(id, @base, @override);
    }

    /// <summary>
    /// The printer description is free text with a nullable override.
    /// </summary>
    public async Task OnUpdatePrinterDescriptionAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterDescription(id, @base, @override);
    }

    /// <summary>
    /// Printer version sends only the base int.
    /// </summary>
    public async Task OnUpdatePrinterVersionAsync(ScopedId id, int @base)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdatePrinterVersion(id, @base);
    }

    #endregion

    #region Profile

    /// <summary>
    /// Profile field updates go to the Profiles topic of the id's scope. Each sends a ScopedId with
    /// a base value and a nullable override, except the version method.
    /// </summary>
    public async Task OnUpdateProfileGenerateBrimAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateBrim(id, @base, @override);
    }

    /// <summary>
    /// GenerateBrimInHoles is a bool pair independent of GenerateBrim; each arrives as its own
    /// message.
    /// </summary>
    public async Task OnUpdateProfileGenerateBrimInHolesAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateBrimInHoles(id, @base, @override);
    }

    /// <summary>
    /// EW is kept as named; this coefficient is a double pair.
    /// </summary>
    public async Task OnUpdateProfileBrimEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileBrimEWCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileBrimExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileBrimExtrusionMultP(id, @base, @override);
    }

    /// <summary>
    /// Brim loops are an int count, while the brim distance to the part below is a double.
    /// </summary>
    public async Task OnUpdateProfileBrimLoopsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileBrimLoops(id, @base, @override);
    }

    public async Task OnUpdateProfileBrimDistanceToPartAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileBrimDistanceToPart(id, @base, @override);
    }

    /// <summary>
    /// The InfillFCellular fields are doubles: EW, ExtrusionFPercent, SpeedCoeff, MinSegmentLength
    /// and ExtendIntoPerimeters.
    /// </summary>
    public async Task OnUpdateProfileInfillFCellularEWAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFCellularEW(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFCellularExtrusionFPercentAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFCellularExtrusionFPercent(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFCellularSpeedCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFCellularSpeedCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFCellularMinSegmentLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFCellularMinSegmentLength(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFCellularExtendIntoPerimetersAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFCellularExtendIntoPerimeters(id, @base, @override);
    }

    /// <summary>
    /// The InfillPCellular group mixes types: doubles for multipliers, coefficients and angles, an
    /// InfillType enum for the fill type, and ints for density and speed.
    /// </summary>
    public async Task OnUpdateProfileInfillPCellularExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularExtrusionMultP(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillPCellularEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularEWCoeff(id, @base, @override);
    }

    /// <summary>
    /// InfillType is an enum pair; the override may be null, in which case only the base value is
    /// meaningful to clients.
    /// </summary>
    public async Task OnUpdateProfileInfillPCellularFillTypeAsync(ScopedId id, InfillType @base, InfillType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularFillType(id, @base, @override);
    }

    /// <summary>
    /// PCellular fill density is an int. Example: base 20 with override 35 arrives as (id, 20, 35).
    /// </summary>
    public async Task OnUpdateProfileInfillPCellularFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillPCellularFillAngleAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularFillAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillPCellularFillAngleStepAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularFillAngleStep(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillPCellularSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPCellularSpeed(id, @base, @override);
    }

    /// <summary>
    /// The Inset0 group has double multiplier and coefficient values and int count and speed
    /// values.
    /// </summary>
    public async Task OnUpdateProfileInset0ExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInset0ExtrusionMultP(id, @base, @override);
    }

    public async Task OnUpdateProfileInset0EWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInset0EWCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileInset0CountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInset0Count(id, @base, @override);
    }

    public async Task OnUpdateProfileInset0SpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInset0Speed(id, @base, @override);
    }

    /// <summary>
    /// The outer contour and holes expansions are doubles; negative values pass through because no
    /// check is made here.
    /// </summary>
    public async Task OnUpdateProfileOuterContourExpansionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOuterContourExpansion(id, @base, @override);
    }

    public async Task OnUpdateProfileHolesExpansionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileHolesExpansion(id, @base, @override);
    }

    public async Task OnUpdateProfileFLExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFLExtrusionMultP(id, @base, @override);
    }

    /// <summary>
    /// The service method is OnUpdateProfileFLEWCoeffAsync, but the client method called is
    /// ReceiveUpdateProfileFLEWCoeffToNormal. Clients must listen under the client name.
    /// </summary>
    public async Task OnUpdateProfileFLEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFLEWCoeffToNormal(id, @base, @override);
    }

    public async Task OnUpdateProfileFLThicknessAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFLThickness(id, @base, @override);
    }

    /// <summary>
    /// FLSpeed is an int, while FLThickness above is a double.
    /// </summary>
    public async Task OnUpdateProfileFLSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFLSpeed(id, @base, @override);
    }

    /// <summary>
    /// The support top and bottom interface flags are bool pairs; their layer counts follow as
    /// ints.
    /// </summary>
    public async Task OnUpdateProfileGenerateSupportTopInterfaceAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateSupportTopInterface(id, @base, @override);
    }

    public async Task OnUpdateProfileGenerateSupportBottomInterfaceAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateSupportBottomInterface(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportTopInterfaceLayerCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportTopInterfaceLayerCount(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportBottomInterfaceLayerCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportBottomInterfaceLayerCount(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportInterfaceExtrusionMultrPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportInterfaceExtrusionMultrP(id, @base, @override);
    }

    /// <summary>
    /// The shell loops count is an int; the interface fill density and speed below are ints too.
    /// </summary>
    public async Task OnUpdateProfileSupportInterfaceShellLoopsCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportInterfaceShellLoopsCount(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportInterfaceEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportInterfaceEWCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportInterfaceFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportInterfaceFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportInterfaceSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportInterfaceSpeed(id, @base, @override);
    }

    /// <summary>
    /// TreeInterfaceSupportInfillType is an enum pair forwarded as given.
    /// </summary>
    public async Task OnUpdateProfileTreeInterfaceSupportInfillTypeAsync(ScopedId id, TreeInterfaceSupportInfillType @base, TreeInterfaceSupportInfillType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileTreeInterfaceSupportInfillType(id, @base, @override);
    }

    /// <summary>
    /// MacroLayerHeight is a double. The RatioToMacro fields that follow are ints, so ratios arrive
    /// as whole numbers.
    /// </summary>
    public async Task OnUpdateProfileMacroLayerHeightAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileMacroLayerHeight(id, @base, @override);
    }

    public async Task OnUpdateProfileInset0RatioToMacroAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInset0RatioToMacro(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXPRatioToMacroAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPRatioToMacro(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillRatioToMacroAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillRatioToMacro(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportThickRatioToMacroAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportThickRatioToMacro(id, @base, @override);
    }

    /// <summary>
    /// DoZHop is a bool pair. The z-hop distances themselves live on the plastic and composite
    /// topics, not here.
    /// </summary>
    public async Task OnUpdateProfileDoZHopAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoZHop(id, @base, @override);
    }

    public async Task OnUpdateProfileDoAvoidCrossingPerimetersAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoAvoidCrossingPerimeters(id, @base, @override);
    }

    /// <summary>
    /// The inner and outer avoid-crossing offset coefficients are doubles with separate client
    /// methods.
    /// </summary>
    public async Task OnUpdateProfileAvoidCrossingInnerOffsetCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileAvoidCrossingInnerOffsetCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileAvoidCrossingOuterOffsetCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileAvoidCrossingOuterOffsetCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileDoRetractOnlyWhenCrossingPerimetersAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoRetractOnlyWhenCrossingPerimeters(id, @base, @override);
    }

    /// <summary>
    /// DoRetractOnLayerChange is a bool pair; the retraction values are sent on the plastic and
    /// composite topics.
    /// </summary>
    public async Task OnUpdateProfileDoRetractOnLayerChangeAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoRetractOnLayerChange(id, @base, @override);
    }

    public async Task OnUpdateProfileDoCoastAtEndAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoCoastAtEnd(id, @base, @override);
    }

    public async Task OnUpdateProfileDoWipeNozzleAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDoWipeNozzle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillExtensionIntoPerimetersAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillExtensionIntoPerimeters(id, @base, @override);
    }

    /// <summary>
    /// MinLayerTimeForSlowing is an int pair.
    /// </summary>
    public async Task OnUpdateProfileMinLayerTimeForSlowingAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileMinLayerTimeForSlowing(id, @base, @override);
    }

    /// <summary>
    /// TrimGapRatio is a double pair forwarded without clamping.
    /// </summary>
    public async Task OnUpdateProfileTrimGapRatioAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileTrimGapRatio(id, @base, @override);
    }

    /// <summary>
    /// The profile start and end GCode are strings sent on the Profiles topic, separate from the
    /// printer's GCode messages.
    /// </summary>
    public async Task OnUpdateProfileStartGCodeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileStartGCode(id, @base, @override);
    }

    public async Task OnUpdateProfileEndGCodeAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileEndGCode(id, @base, @override);
    }

    public async Task OnUpdateProfileDescriptionAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileDescription(id, @base, @override);
    }

    /// <summary>
    /// The overhang inset and overhang infill settings are a set of bool, double and int pairs,
    /// each with its own client method.
    /// </summary>
    public async Task OnUpdateProfileGenerateOverhangInsetsAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateOverhangInsets(id, @base, @override);
    }

    public async Task OnUpdateProfileOverhangInsetPFlowMultiplierAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInsetPFlowMultiplier(id, @base, @override);
    }

    public async Task OnUpdateProfileOverhangInsetPSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInsetPSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileGenerateOverhangInfillAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateOverhangInfill(id, @base, @override);
    }

    /// <summary>
    /// The temperature shift is an int, so negative shifts are representable and passed through
    /// unchanged.
    /// </summary>
    public async Task OnUpdateProfileOverhangInfillTemperatureShiftAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInfillTemperatureShift(id, @base, @override);
    }

    public async Task OnUpdateProfileOverhangInfillPExtrusionMultAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInfillPExtrusionMult(id, @base, @override);
    }

    public async Task OnUpdateProfileOverhangInfillPSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInfillPSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileOverhangInfillPFanSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInfillPFanSpeed(id, @base, @override);
    }

    /// <summary>
    /// OverrideFanSpeed is a bool pair; the fan speed it concerns comes as an int in the previous
    /// method.
    /// </summary>
    public async Task OnUpdateProfileOverhangInfillPOverrideFanSpeedAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverhangInfillPOverrideFanSpeed(id, @base, @override);
    }

    /// <summary>
    /// The InsetXP group uses double multiplier and coefficient values with int count and speed
    /// values.
    /// </summary>
    public async Task OnUpdateProfileInsetXPExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPExtrusionMultP(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXPEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPEWCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXPCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPCount(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXPSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPSpeed(id, @base, @override);
    }

    /// <summary>
    /// Profile name is a string pair with a nullable override.
    /// </summary>
    public async Task OnUpdateProfileNameAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileName(id, @base, @override);
    }

    /// <summary>
    /// IsUniversal is a bool pair routed like the other profile flags.
    /// </summary>
    public async Task OnUpdateProfileIsUniversalAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileIsUniversal(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberDoZHopAfterCutAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberDoZHopAfterCut(id, @base, @override);
    }

    /// <summary>
    /// FiberPrintOrder is an enum pair.
    /// </summary>
    public async Task OnUpdateProfileFiberPrintOrderAsync(ScopedId id, FiberPrintOrder @base, FiberPrintOrder? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberPrintOrder(id, @base, @override);
    }

    /// <summary>
    /// The fiber start, normal and finish speeds each come as Max, Min and MinLimit ints, making
    /// nine separate client methods.
    /// </summary>
    public async Task OnUpdateProfileFiberStartMaxSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberStartMaxSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberStartMinSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberStartMinSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberStartMinLimitSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberStartMinLimitSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberNormalMaxSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberNormalMaxSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberNormalMinSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberNormalMinSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberNormalMinLimitSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberNormalMinLimitSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberFinishMaxSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberFinishMaxSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberFinishMinSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberFinishMinSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberFinishMinLimitSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberFinishMinLimitSpeed(id, @base, @override);
    }

    /// <summary>
    /// OverrideCorrectionSegmentSpeed is a bool pair; the correction move speed and feedrate after
    /// it are doubles.
    /// </summary>
    public async Task OnUpdateProfileOverrideCorrectionSegmentSpeedAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileOverrideCorrectionSegmentSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileCorrectionMoveSpeedAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileCorrectionMoveSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileCorrectionMoveFiberFeedrateAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileCorrectionMoveFiberFeedrate(id, @base, @override);
    }

    /// <summary>
    /// Fiber minimum radius and maximum arc segment length are double pairs.
    /// </summary>
    public async Task OnUpdateProfileFiberMinRadiusAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberMinRadius(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberMaxArcSegmentLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberMaxArcSegmentLength(id, @base, @override);
    }

    /// <summary>
    /// The start, slow and tension lengths are doubles, one message each.
    /// </summary>
    public async Task OnUpdateProfileFiberStartLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberStartLength(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberSlowLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberSlowLength(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberTensionLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberTensionLength(id, @base, @override);
    }

    /// <summary>
    /// The service method is OnUpdateProfileFiberTensionFeedrateAsync, but the client method called
    /// is ReceiveUpdateProfileFiberTensionFFeedrate, so clients must listen under that exact name.
    /// </summary>
    public async Task OnUpdateProfileFiberTensionFeedrateAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberTensionFFeedrate(id, @base, @override);
    }

    /// <summary>
    /// The release fraction is a double forwarded unchanged; no range check is made here.
    /// </summary>
    public async Task OnUpdateProfileFiberTensionReleaseFractionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberTensionReleaseFraction(id, @base, @override);
    }

    public async Task OnUpdateProfileFiberAfterCutExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileFiberAfterCutExtrusionMultP(id, @base, @override);
    }

    /// <summary>
    /// GenerateFiberInfill is a bool pair; the fiber infill type and its per-pattern settings
    /// follow.
    /// </summary>
    public async Task OnUpdateProfileGenerateFiberInfillAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateFiberInfill(id, @base, @override);
    }

    /// <summary>
    /// FiberInfillType is an enum pair. The Rhombic, Anisogrid, Isogrid and Tetragrid settings
    /// below are sent whether or not they match the selected type.
    /// </summary>
    public async Task OnUpdateProfileInfillFTypeAsync(ScopedId id, FiberInfillType @base, FiberInfillType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFType(id, @base, @override);
    }

    /// <summary>
    /// Rhombic fill density and rib angles are ints. Example: base 60 with no override arrives as
    /// (id, 60, null).
    /// </summary>
    public async Task OnUpdateProfileInfillFRhombicFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFRhombicFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFRhombicFirstRibAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFRhombicFirstRibAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFRhombicSecondRibAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFRhombicSecondRibAngle(id, @base, @override);
    }

    /// <summary>
    /// Anisogrid density and angles are int pairs on the Profiles topic.
    /// </summary>
    public async Task OnUpdateProfileInfillFAnisogridFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFAnisogridFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFAnisogridFillAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFAnisogridFillAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFAnisogridRibsAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFAnisogridRibsAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFIsogridFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFIsogridFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFIsogridFillAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFIsogridFillAngle(id, @base, @override);
    }

    /// <summary>
    /// Tetragrid density, fill angle, ribs angle and side angle are four separate int messages.
    /// </summary>
    public async Task OnUpdateProfileInfillFTetragridFillDensityAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFTetragridFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFTetragridFillAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFTetragridFillAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFTetragridRibsAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFTetragridRibsAngle(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFTetragridSideAngleAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFTetragridSideAngle(id, @base, @override);
    }

    /// <summary>
    /// The solid angle list is a single string, not a collection. Its format is whatever the caller
    /// supplies, and it is passed through unchanged.
    /// </summary>
    public async Task OnUpdateProfileInfillFSolidAngleListAsync(ScopedId id, string @base, string? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidAngleList(id, @base, @override);
    }

    /// <summary>
    /// AnisogridRibPlacement is an enum pair.
    /// </summary>
    public async Task OnUpdateProfileInfillFAnisogridRibPlacementAsync(ScopedId id, AnisogridRibPlacement @base, AnisogridRibPlacement? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFAnisogridRibPlacement(id, @base, @override);
    }

    /// <summary>
    /// GenerateFiberPerimeters is a bool pair; the outer and inner fiber inset counts follow as
    /// ints.
    /// </summary>
    public async Task OnUpdateProfileGenerateFiberPerimetersAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateFiberPerimeters(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetFOuterCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetFOuterCount(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetFInnerCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetFInnerCount(id, @base, @override);
    }

    /// <summary>
    /// The InsetXP counts with fiber are int pairs, one for outer and one for inner.
    /// </summary>
    public async Task OnUpdateProfileInsetXPOuterWithFiberCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPOuterWithFiberCount(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXPInnerWithFiberCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXPInnerWithFiberCount(id, @base, @override);
    }

    /// <summary>
    /// The InsetXF values EW, ExtrusionFPercent and SpeedCoeff are doubles.
    /// </summary>
    public async Task OnUpdateProfileInsetXFEWAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXFEW(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXFExtrusionFPercentAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXFExtrusionFPercent(id, @base, @override);
    }

    public async Task OnUpdateProfileInsetXFSpeedCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXFSpeedCoeff(id, @base, @override);
    }

    /// <summary>
    /// Minimum perimeter length is a double pair.
    /// </summary>
    public async Task OnUpdateProfileMinimumPerimeterLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileMinimumPerimeterLength(id, @base, @override);
    }

    /// <summary>
    /// GenerateSkirt is a bool pair; the skirt multiplier and distance are doubles, and the loop
    /// count is an int.
    /// </summary>
    public async Task OnUpdateProfileGenerateSkirtAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateSkirt(id, @base, @override);
    }

    public async Task OnUpdateProfileSkirtExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSkirtExtrusionMultP(id, @base, @override);
    }

    public async Task OnUpdateProfileSkirtDistanceAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSkirtDistance(id, @base, @override);
    }

    public async Task OnUpdateProfileSkirtLoopsAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSkirtLoops(id, @base, @override);
    }

    /// <summary>
    /// The InfillFSolid settings are doubles, matching the FCellular group's field set.
    /// </summary>
    public async Task OnUpdateProfileInfillFSolidEWAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidEW(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFSolidExtrusionFPercentAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidExtrusionFPercent(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFSolidSpeedCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidSpeedCoeff(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFSolidMinSegmentLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidMinSegmentLength(id, @base, @override);
    }

    public async Task OnUpdateProfileInfillFSolidExtendIntoPerimetersAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillFSolidExtendIntoPerimeters(id, @base, @override);
    }

    /// <summary>
    /// InfillSBottomTopLayerCount is an int pair.
    /// </summary>
    public async Task OnUpdateProfileInfillSBottomTopLayerCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillSBottomTopLayerCount(id, @base, @override);
    }

    /// <summary>
    /// DoThinLayersOnTop is a bool pair.
    /// </summary>
    public async Task OnUpdateProfileInfillPSolidDoThinLayersOnTopAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInfillPSolidDoThinLayersOnTop(id, @base, @override);
    }

    /// <summary>
    /// GenerateSupport is a bool pair; the support multiplier, coefficient, fill type and density
    /// follow.
    /// </summary>
    public async Task OnUpdateProfileGenerateSupportAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateSupport(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportExtrusionMultPAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportExtrusionMultP(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportEWCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportEWCoeff(id, @base, @override);
    }

    /// <summary>
    /// SupportInfillType is an enum pair.
    /// </summary>
    public async Task OnUpdateProfileSupportFillTypeAsync(ScopedId id, SupportInfillType @base, SupportInfillType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportFillType(id, @base, @override);
    }

    /// <summary>
    /// Support fill density is a double here, while the PCellular and support interface densities
    /// are ints, so this client handler needs a fractional type.
    /// </summary>
    public async Task OnUpdateProfileSupportFillDensityAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportFillDensity(id, @base, @override);
    }

    public async Task OnUpdateProfileClassicSupportBaseFillAngleAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileClassicSupportBaseFillAngle(id, @base, @override);
    }

    /// <summary>
    /// The support shell loop count and support speed are int pairs.
    /// </summary>
    public async Task OnUpdateProfileSupportShellLoopsCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportShellLoopsCount(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportSpeedAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportSpeed(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportDoAirgapsAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportDoAirgaps(id, @base, @override);
    }

    /// <summary>
    /// The top air gap is an int, while the bottom air gap in the next method is a double; the two
    /// client handlers take different numeric types.
    /// </summary>
    public async Task OnUpdateProfileSupportAirGapTopAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportAirGapTop(id, @base, @override);
    }

    public async Task OnUpdateProfileSupportAirGapBottomAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSupportAirGapBottom(id, @base, @override);
    }

    /// <summary>
    /// The classic support XY distance and expansion are double pairs.
    /// </summary>
    public async Task OnUpdateProfileClassicSupportXYDistanceAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileClassicSupportXYDistance(id, @base, @override);
    }

    public async Task OnUpdateProfileClassicSupportExpansionAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileClassicSupportExpansion(id, @base, @override);
    }

    public async Task OnUpdateProfileSelfSupportDistanceCoeffAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileSelfSupportDistanceCoeff(id, @base, @override);
    }

    /// <summary>
    /// GenerateInternalSupport is a bool pair.
    /// </summary>
    public async Task OnUpdateProfileGenerateInternalSupportAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateInternalSupport(id, @base, @override);
    }

    /// <summary>
    /// GenerateWipeTower is a bool pair; position, width and length are doubles, and the loop
    /// counts are ints.
    /// </summary>
    public async Task OnUpdateProfileGenerateWipeTowerAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileGenerateWipeTower(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerPosXAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerPosX(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerPosYAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerPosY(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerWidthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerWidth(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerLengthAsync(ScopedId id, double @base, double? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerLength(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerLoopsCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerLoopsCount(id, @base, @override);
    }

    public async Task OnUpdateProfileWipeTowerBrimLoopsCountAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileWipeTowerBrimLoopsCount(id, @base, @override);
    }

    /// <summary>
    /// Profile version sends only the base int, with no override.
    /// </summary>
    public async Task OnUpdateProfileVersionAsync(ScopedId id, int @base)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileVersion(id, @base);
    }

    /// <summary>
    /// InsetXFCalcOrder is an int pair forwarded unchanged.
    /// </summary>
    public async Task OnUpdateProfileInsetXFCalcOrderAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileInsetXFCalcOrder(id, @base, @override);
    }

    /// <summary>
    /// MustGenerateFiberPerimeters is a bool pair separate from GenerateFiberPerimeters; clients
    /// receive the two in different handlers.
    /// </summary>
    public async Task OnUpdateProfileMustGenerateFiberPerimetersAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileMustGenerateFiberPerimeters(id, @base, @override);
    }

    /// <summary>
    /// EnableArcFitting and IsSpiralVase are independent bool pairs sent one message each.
    /// </summary>
    public async Task OnUpdateProfileEnableArcFittingAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileEnableArcFitting(id, @base, @override);
    }

    public async Task OnUpdateProfileIsSpiralVaseAsync(ScopedId id, bool @base, bool? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.Profiles(id.CompanyId, id.UserId))
            .ReceiveUpdateProfileIsSpiralVase(id, @base, @override);
    }

    #endregion

    #region Slot

    /// <summary>
    /// Slot field updates travel on the PrinterProperties topic. The client method name repeats
    /// Slot, as in ReceiveUpdateSlotSlotIndex, while the service method name does not.
    /// </summary>
    public async Task OnUpdateSlotIndexAsync(ScopedId id, int @base, int? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateSlotSlotIndex(id, @base, @override);
    }

    /// <summary>
    /// SlotType is an enum pair sent through ReceiveUpdateSlotSlotType; the override may be null.
    /// </summary>
    public async Task OnUpdateSlotTypeAsync(ScopedId id, SlotType @base, SlotType? @override)
    {
        await HubContext.Clients
            .Group(HubTopics.PrinterProperties(id.CompanyId, id.UserId))
            .ReceiveUpdateSlotSlotType(id, @base, @override);
    }

    #endregion

    #endregion
}
