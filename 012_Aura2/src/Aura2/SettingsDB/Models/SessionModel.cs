/*
 * Holds one session's printer, print profile and ten slots of SEM models, and writes their ids to
 * SessionSettings whenever the session as a whole is not temporary. CurrentSessionSEMs is the
 * master list. Its Add and Remove events sort non-temporary items into GoodPlasticSEMs and
 * GoodCompositeSEMs, and OnSEMUpdated re-sorts an item whenever one of its properties changes.
 * Changes to the two good lists then refill slots through ModifySlotsP and ModifySlotsC. Every
 * slot, printer and profile setter recomputes the temporary flag through GetIsTempAndRefresh
 * before writing anything to storage.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aura2.SettingsDB.Helpers;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Newtonsoft.Json;

namespace Aura2.SettingsDB.Models;

public partial interface ISessionModel : INotifyPropertyChanged, INotifyPropertyChanging
{
    /// <summary>
    /// The full set of SEM models in the session; the two good lists below are subsets of it, kept
    /// in sync by the model's collection and property handlers.
    /// </summary>
    ObservableCollection<ISEMModel> CurrentSessionSEMs { get; }
    ObservableCollection<ISEMModel> GoodPlasticSEMs { get; }
    ObservableCollection<ISEMModel> GoodCompositeSEMs { get; }

    [JsonIgnore]
    PrinterSettings Printer { get; set; }

    [JsonIgnore]
    ProfileSettings Profile { get; set; }

    /// <summary>
    /// True only when every slot is non-null and its Data is either null or PlasticSettings.
    /// </summary>
    bool HasEmptyPlasticSlot();

    #region ExistingSEMs

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel Inset0Slot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InsetPlasticSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InfillSolidSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InfillPlasticCellularSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel SupportSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InterfaceSupportSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel BrimSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel SkirtSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InsetFiberSlot { get; set; }

    [JsonConverter(typeof(SEMModelJsonConverter))]
    ISEMModel InfillFiberSlot { get; set; }

    #endregion
    
    /// <summary>
    /// Fills every slot from CurrentSessionSEMs by id, falling back to the first item of the
    /// matching good list.
    /// </summary>
    void SetSEMs(
        Guid? inset0Slot,
        Guid? insetPlasticSlot,
        Guid? infillSolidSlot,
        Guid? infillPlasticCellularSlot,
        Guid? supportSlot,
        Guid? interfaceSupportSlot,
        Guid? brimSlot,
        Guid? skirtSlot,
        Guid? insetFiberSlot,
        Guid? infillFiberSlot
        );
}

/// <summary>
/// Slot, printer and profile writes reach storage only while GetIsTempAndRefresh reports false; in
/// the other case only the in-memory field changes.
/// </summary>
public class SessionModel : ISessionModel
{
    /// <summary>
    /// Each property returns the nameof of a protected member, so the string always matches the
    /// member's current name.
    /// </summary>
    public static class PrivateNames
    {
        public static string DeleteAllSEMModelsName => nameof(DeleteAllSEMModels);
        public static string SessionSettingsName => nameof(SessionSettings);
        public static string OnPropertyChangedName => nameof(OnPropertyChanged);
        public static string OnPropertyChangingName => nameof(OnPropertyChanging);
        public static string CheckAllForNullName => nameof(CheckAllForNull);
        public static string SetNotIsTempValuesName => nameof(SetNotIsTempValues);
        public static string GetIsTempAndRefreshName => nameof(GetIsTempAndRefresh);
        public static string CurrentSessionSEMsCollectionChangedName => nameof(CurrentSessionSEMsCollectionChanged);
        public static string GoodSEMsOnCollectionChangedName => nameof(GoodSEMsOnCollectionChanged);
        public static string ModifySlotsByNewName => nameof(ModifySlotsByNew);
        public static string ModifySlotsByOldName => nameof(ModifySlotsByOld);
        public static string OnSEMUpdatedName => nameof(OnSEMUpdated);
        public static string ModifySlotsPName => nameof(ModifySlotsP);
        public static string ModifySlotsCName => nameof(ModifySlotsC);
    }

    #region Fields

    /// <summary>
    /// Storage target for the printer, profile and slot ids; the slot setters call into it, and
    /// only the list-based constructor assigns it.
    /// </summary>
    private SessionSettings sessionSettings;

    /// <summary>
    /// Result of the last GetIsTempAndRefresh call; that method compares it with the new result to
    /// detect the temporary-to-permanent transition.
    /// </summary>
    [JsonIgnore]
    private bool _isTemp = false;

    /// <summary>
    /// Created eagerly and never replaced, so both good lists exist even on an instance built by
    /// the JSON constructor.
    /// </summary>
    private readonly ObservableCollection<ISEMModel> _goodPlasticSEMs = new();
    private readonly ObservableCollection<ISEMModel> _goodCompositeSEMs = new();
    /// <summary>
    /// Only the list-based constructor or a derived class sets this, so it stays null after JSON
    /// construction.
    /// </summary>
    private ObservableCollection<ISEMModel> _currentSessionSEMs;

    #endregion

    #region Properties

    protected virtual SessionSettings SessionSettings
    {
        get => sessionSettings;
        set => sessionSettings = value;
    }

    [JsonIgnore]
    public virtual ObservableCollection<ISEMModel> CurrentSessionSEMs
    {
        get => _currentSessionSEMs;
        protected set => _currentSessionSEMs = value;
    }

    [JsonIgnore]
    public virtual ObservableCollection<ISEMModel> GoodPlasticSEMs => _goodPlasticSEMs;

    [JsonIgnore]
    public virtual ObservableCollection<ISEMModel> GoodCompositeSEMs => _goodCompositeSEMs;

    #endregion

    #region PrinterField

    private PrinterSettings printer;

    /// <summary>
    /// Это свойство не сериализуется в Json
    /// </summary>
    public virtual PrinterSettings Printer
    {
        get => printer;
        set
        {
            if (printer == value)
                return;

            // Listeners get the changing event while Printer still holds the old value.
            OnPropertyChanging();
            
            // The field is assigned before the refresh because GetIsTempAndRefresh reads Printer;
            // refreshing first would judge the old printer.
            printer = value;
            // If this assignment ends the temporary state, SetNotIsTempValues has already written
            // every id, and the printer id is then written once more.
            if (!GetIsTempAndRefresh())
                SessionSettings.SetPrinterId(printer?.GUID);

            OnPropertyChanged();
        }
    }

    #endregion

    #region ProfileField

    private ProfileSettings profile;

    /// <summary>
    /// Это свойство не сериализуется в Json
    /// </summary>
    public virtual ProfileSettings Profile
    {
        get => profile;
        set
        {
            if (profile == value)
                return;

            OnPropertyChanging();

            // Same order as Printer: assign first, so the refresh sees the new profile.
            profile = value;
            if(!GetIsTempAndRefresh())
                SessionSettings.SetProfileId(profile?.GUID);

            OnPropertyChanged();
        }
    }

    #endregion

    #region HasEmptyPlasticSlotMethod

    public virtual bool HasEmptyPlasticSlot()
    {
        // A property pattern never matches null, so any empty slot fails the whole condition and
        // the method returns false.
        if (Inset0Slot is { Data: null } or { Data: PlasticSettings }
            && InsetPlasticSlot is { Data: null } or { Data: PlasticSettings }
            && InfillSolidSlot is { Data: null } or { Data: PlasticSettings }
            && InfillPlasticCellularSlot is { Data: null } or { Data: PlasticSettings }
            && SupportSlot is { Data: null } or { Data: PlasticSettings }
            && InterfaceSupportSlot is { Data: null } or { Data: PlasticSettings }
            && BrimSlot is { Data: null } or { Data: PlasticSettings }
            && SkirtSlot is { Data: null } or { Data: PlasticSettings }
            && InsetFiberSlot is { Data: null } or { Data: PlasticSettings }
            && InfillFiberSlot is { Data: null } or { Data: PlasticSettings })
        {
            return true;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// this method updates isTemp property and, if it's all right, returns its value
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected virtual bool GetIsTempAndRefresh()
    {
        // Remembered so that the end of the method can tell whether the flag has just gone from
        // true to false.
        var previousValue = _isTemp;
        _isTemp = false;

        // Reflection picks every public property whose declared type is exactly ISEMModel, which
        // here means the ten slots; the collections have other types and are left out.
        var seMs = GetType().GetProperties()
            .Where(pi => pi.PropertyType == typeof(ISEMModel))
            .ToList();

        foreach (var seMPropInfo in seMs)
        {
            // Empty slots are skipped, so a null slot never makes the session temporary.
            if (seMPropInfo.GetValue(this) is not ISEMModel semModel)
                continue;

            _isTemp |= semModel.IsTemp;

            // The flag is OR-ed, so the loop stops at the first temporary slot; one such slot
            // makes the whole session temporary.
            if (_isTemp)
                break;
        }

        // A missing printer or profile, or one that is temporary, sets the flag, so a session is
        // non-temporary only when both are set and neither has IsTemp true.
        if (Printer is not { IsTemp: false } || (Profile is not { IsTemp: false }))
            _isTemp = true;

        // On the true-to-false transition the current non-temporary values are pushed to storage.
        // SetNotIsTempValues calls back into this method, which now sees a previous value of false
        // and does not recurse again.
        if (previousValue && !_isTemp)
            SetNotIsTempValues();

        // Example: all set slots non-temporary, Printer and Profile with IsTemp false, previous
        // flag true: result false, and SetNotIsTempValues has written all twelve ids.
        return _isTemp;
    }



    /// <summary>
    /// Reads the backing fields, not the virtual properties, and returns true if any of the twelve
    /// is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected virtual bool CheckAllForNull()
    {
        if (printer != null && profile != null
            && inset0Slot != null && insetPlasticSlot != null
            && infillSolidSlot != null && infillPlasticCellularSlot != null
            && supportSlot != null && interfaceSupportSlot != null && brimSlot != null
            && skirtSlot != null && insetFiberSlot != null && infillFiberSlot != null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Writes the printer and profile GUIDs and every slot id in one pass; an empty slot writes a
    /// null id.
    /// </summary>
    protected virtual void SetNotIsTempValues()
    {
        // Re-checks the state, so storage is only touched when the session really is
        // non-temporary.
        if (GetIsTempAndRefresh())
            return;

        SessionSettings.SetPrinterId(Printer?.GUID);
        SessionSettings.SetProfileId(Profile?.GUID);
        SessionSettings.SetInset0Id(Inset0Slot?.Id);
        SessionSettings.SetInsetPlasticId(InsetPlasticSlot?.Id);
        SessionSettings.SetInfillSolidId(InfillSolidSlot?.Id);
        SessionSettings.SetInfillPlasticCellularId(InfillPlasticCellularSlot?.Id);
        SessionSettings.SetSupportId(SupportSlot?.Id);
        SessionSettings.SetInterfaceSupportId(InterfaceSupportSlot?.Id);
        SessionSettings.SetBrimId(BrimSlot?.Id);
        SessionSettings.SetSkirtId(SkirtSlot?.Id);
        SessionSettings.SetInsetFiberId(InsetFiberSlot?.Id);
        SessionSettings.SetInfillFiberId(InfillFiberSlot?.Id);
    }

    public virtual void SetSEMs(
        Guid? inset0Slot,
        Guid? insetPlasticSlot,
        Guid? infillSolidSlot,
        Guid? infillPlasticCellularSlot,
        Guid? supportSlot,
        Guid? interfaceSupportSlot,
        Guid? brimSlot,
        Guid? skirtSlot,
        Guid? insetFiberSlot,
        Guid? infillFiberSlot
        )
    {
        // Each assignment goes through the slot setter, so each one triggers a refresh and
        // possibly a storage write, in slot order.
        Inset0Slot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == inset0Slot) ?? GoodPlasticSEMs.FirstOrDefault();
        InsetPlasticSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == insetPlasticSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        InfillSolidSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == infillSolidSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        InfillPlasticCellularSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == infillPlasticCellularSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        SupportSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == supportSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        InterfaceSupportSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == interfaceSupportSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        BrimSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == brimSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        SkirtSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == skirtSlot) ?? GoodPlasticSEMs.FirstOrDefault();
        // The two fiber slots fall back to the first good composite SEM rather than a plastic one;
        // with an empty good list the fallback is null.
        InsetFiberSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == insetFiberSlot) ?? GoodCompositeSEMs.FirstOrDefault();
        InfillFiberSlot = CurrentSessionSEMs.FirstOrDefault(x => x.Id == infillFiberSlot) ?? GoodCompositeSEMs.FirstOrDefault();
    }

    #region Inset0SlotField

    private ISEMModel inset0Slot;

    /// <summary>
    /// Слот, в котором хранится ядро.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel Inset0Slot
    {
        get => inset0Slot;
        set
        {
            // The interface operands make this a reference comparison, so setting the same
            // instance again does nothing.
            if (inset0Slot == value)
                return;
            // Assigned before the refresh because GetIsTempAndRefresh reads the slots through
            // reflection.
            inset0Slot = value;
            // Unlike Printer and Profile, the slot setters raise no PropertyChanging event, only
            // PropertyChanged after the write.
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInset0Id(inset0Slot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InsetPlasticSlotField

    private ISEMModel insetPlasticSlot;

    /// <summary>
    /// Слот, в котором хранится уточняющий периметр и обвязка.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InsetPlasticSlot
    {
        get => insetPlasticSlot;
        set
        {
            if (insetPlasticSlot == value)
                return;
            insetPlasticSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInsetPlasticId(insetPlasticSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InfillSolidSlotField

    private ISEMModel infillSolidSlot;

    /// <summary>
    /// Слот, в котором хранится корпус модели.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InfillSolidSlot
    {
        get => infillSolidSlot;
        set
        {
            if (infillSolidSlot == value)
                return;
            infillSolidSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInfillSolidId(infillSolidSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InfillPlasticCellularSlotField

    private ISEMModel infillPlasticCellularSlot;

    /// <summary>
    /// Слот, в котором хранится заполнение модели.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InfillPlasticCellularSlot
    {
        get => infillPlasticCellularSlot;
        set
        {
            if (infillPlasticCellularSlot == value)
                return;
            infillPlasticCellularSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInfillPlasticCellularId(infillPlasticCellularSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region SupportSlotField

    private ISEMModel supportSlot;

    /// <summary>
    /// Слот, в котором хранится поддержка.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel SupportSlot
    {
        get => supportSlot;
        set
        {
            if (supportSlot == value)
                return;
            supportSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetSupportId(supportSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InterfaceSupportSlotField

    private ISEMModel interfaceSupportSlot;

    /// <summary>
    /// Слот, в котором хранится интерфейс поддержки.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InterfaceSupportSlot
    {
        get => interfaceSupportSlot;
        set
        {
            if (interfaceSupportSlot == value)
                return;
            interfaceSupportSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInterfaceSupportId(interfaceSupportSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region BrimSlotField

    private ISEMModel brimSlot;

    /// <summary>
    /// Слот, в котором хранится брим.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel BrimSlot
    {
        get => brimSlot;
        set
        {
            if (brimSlot == value)
                return;
            brimSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetBrimId(brimSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region SkirtSlotField

    private ISEMModel skirtSlot;

    /// <summary>
    /// Слот, в котором хранится каёма.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel SkirtSlot
    {
        get => skirtSlot;
        set
        {
            if (skirtSlot == value)
                return;
            skirtSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetSkirtId(skirtSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InsetFiberSlotField

    private ISEMModel insetFiberSlot;

    /// <summary>
    /// Слот, в котором хранится уточняющий периметр и обвязка.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InsetFiberSlot
    {
        get => insetFiberSlot;
        set
        {
            if (insetFiberSlot == value)
                return;
            insetFiberSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInsetFiberId(insetFiberSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    #region InfillFiberSlotField

    private ISEMModel infillFiberSlot;

    /// <summary>
    /// Слот, в котором хранится заполнение модели.
    /// </summary>
    [JsonConverter(typeof(SEMModelJsonConverter))]
    public virtual ISEMModel InfillFiberSlot
    {
        get => infillFiberSlot;
        set
        {
            // The same pattern as every other slot: reference check, assign, refresh, conditional
            // storage write, then notify.
            if (infillFiberSlot == value)
                return;
            infillFiberSlot = value;
            if (!GetIsTempAndRefresh())
                SessionSettings.SetInfillFiberId(infillFiberSlot?.Id);
            OnPropertyChanged();
        }
    }

    #endregion

    /// <summary>
    /// Конструктор для JSON-десериализации. <c>[JsonConstructor]</c> Здесь может быть какая угодно реализация.
    /// Конструктор без параметров исключен из-за того, что разные программы поддерживают разные слоты.
    /// </summary>
    [JsonConstructor]
    public SessionModel(
        PrinterSettings printer,
        ProfileSettings profile,
        SEMModel inset0Slot,
        SEMModel insetPlasticSlot,
        SEMModel infillSolidSlot,
        SEMModel infillPlasticCellularSlot,
        SEMModel supportSlot,
        SEMModel interfaceSupportSlot,
        SEMModel brimSlot,
        SEMModel skirtSlot,
        SEMModel insetFiberSlot,
        SEMModel infillFiberSlot)
    {
        // The fields are set directly, bypassing the setters, so no events fire, no temporary
        // check runs and nothing is written to SessionSettings.
        this.printer = printer;
        this.profile = profile;

        // Parameters are the concrete SEMModel type while the fields hold ISEMModel; no handlers
        // are attached and CurrentSessionSEMs is left null.
        this.inset0Slot = inset0Slot;
        this.insetPlasticSlot = insetPlasticSlot;
        this.infillSolidSlot = infillSolidSlot;
        this.infillPlasticCellularSlot = infillPlasticCellularSlot;
        this.supportSlot = supportSlot;
        this.interfaceSupportSlot = interfaceSupportSlot;
        this.brimSlot = brimSlot;
        this.skirtSlot = skirtSlot;
        this.insetFiberSlot = insetFiberSlot;
        this.infillFiberSlot = infillFiberSlot;
    }

    public SessionModel(SessionSettings sessionSettings,
        PrinterSettings printer,
        ProfileSettings profile,
        List<ISEMModel> currentSessionSems)
    {
        // Assigned first because the slot setters further down write into SessionSettings.
        this.sessionSettings = sessionSettings;
        // The items passed in are copied before the handler is attached, so they do not go
        // through it; they are subscribed to OnSEMUpdated in the loop below.
        CurrentSessionSEMs = new ObservableCollection<ISEMModel>(currentSessionSems);
        CurrentSessionSEMs.CollectionChanged += CurrentSessionSEMsCollectionChanged;
        // Written to the field, not the property, so no events and no refresh happen at this
        // point.
        this.printer = printer;

        // Only non-temporary items whose SemModel is PlasticSettings or CompositeSettings enter a
        // good list; other items are subscribed but not listed.
        currentSessionSems.ForEach(x =>
        {
            x.PropertyChanged += OnSEMUpdated;
            if (!x.IsTemp)
            {
                if (x.SemModel is PlasticSettings)
                {
                    GoodPlasticSEMs.Add(x);
                }
                else if (x.SemModel is CompositeSettings)
                {
                    GoodCompositeSEMs.Add(x);
                }
            }
        });


        // Profile must be set before the slot setters run, because each refresh reads Printer and
        // Profile.
        this.profile = profile;
        // Handlers are attached after the initial fill, so those items do not trigger
        // ModifySlotsByNew; the slots are set explicitly below instead.
        GoodPlasticSEMs.CollectionChanged += GoodSEMsOnCollectionChanged;
        GoodCompositeSEMs.CollectionChanged += GoodSEMsOnCollectionChanged;

        //ниже - немного магии из-за того, что каждый слот может быть null, и в них могут быть только определённые настройки печати

        #region ExistingSEMs

        Inset0Slot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.Inset0Id)
                     ?? GoodPlasticSEMs.FirstOrDefault();

        // Example: when InsetPlasticId matches no item, the slot takes the first good plastic SEM,
        // or stays null when that list is empty.
        InsetPlasticSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InsetPlasticId)
                           ?? GoodPlasticSEMs.FirstOrDefault();

        InfillSolidSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InfillSolidId)
                          ?? GoodPlasticSEMs.FirstOrDefault();

        InfillPlasticCellularSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InfillPlasticCellularId)
                                    ?? GoodPlasticSEMs.FirstOrDefault();

        SupportSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.SupportId)
                      ?? GoodPlasticSEMs.FirstOrDefault();

        InterfaceSupportSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InterfaceSupportId)
                               ?? GoodPlasticSEMs.FirstOrDefault();

        BrimSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.BrimId)
                   ?? GoodPlasticSEMs.FirstOrDefault();

        SkirtSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.SkirtId)
                    ?? GoodPlasticSEMs.FirstOrDefault();

        // A null result leaves the field null, and the setter's equality check returns early
        // without a refresh.
        InsetFiberSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InsetFiberId)
                         ?? GoodCompositeSEMs.FirstOrDefault();


        InfillFiberSlot = currentSessionSems.FirstOrDefault(x => x.Id == sessionSettings.InfillFiberId)
                          ?? GoodCompositeSEMs.FirstOrDefault();

        #endregion

        // Called from a constructor, CallerMemberName passes the name .ctor, not a property name.
        OnPropertyChanged();
    }

    /// <summary>
    /// Leaves every field at its default except the two eagerly created good lists.
    /// </summary>
    protected SessionModel()
    {
        
    }

    /// <summary>
    /// Only Add and Remove actions are handled; any other action leaves the good lists unchanged.
    /// </summary>
    protected virtual void CurrentSessionSEMsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            foreach (ISEMModel item in e.NewItems.Cast<ISEMModel>())
            {
                item.PropertyChanged += OnSEMUpdated;

                //если все заполненные слоты не имеют корректных значений (не null), то попробуем инициализировать их новыми значениями

                if (!item.IsTemp)
                {
                    // Adding to a good list raises GoodSEMsOnCollectionChanged, which may put the
                    // item straight into empty slots.
                    switch (item.SemModel)
                    {
                        case PlasticSettings:
                            GoodPlasticSEMs.Add(item);
                            break;
                        case CompositeSettings:
                            GoodCompositeSEMs.Add(item);
                            break;
                    }
                }
            }
        }

        // Removing from a good list raises GoodSEMsOnCollectionChanged, so slots that held the
        // item are refilled before it is disposed.
        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            foreach (ISEMModel item in e.OldItems.Cast<ISEMModel>())
            {
                // Both removals are attempted because the item's type is not checked; removing an
                // absent item does nothing.
                GoodPlasticSEMs.Remove(item);
                GoodCompositeSEMs.Remove(item);

                item.PropertyChanged -= OnSEMUpdated;

                item.Dispose();
            }
        }
    }

    /// <summary>
    /// Shared by both good lists; which slots change is decided by the item's SemModel in
    /// ModifySlotsByNew and by trying both slot groups in ModifySlotsByOld.
    /// </summary>
    protected virtual void GoodSEMsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            foreach (var item in e.NewItems.Cast<ISEMModel>())
            {
                ModifySlotsByNew(item);
            }
        }
        
        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            foreach (var item in e.OldItems.Cast<ISEMModel>())
            {
                ModifySlotsByOld(item);
            }
        }
    }

    /// <summary>
    /// Runs on any property change of a SEM and re-sorts it between the good lists.
    /// </summary>
    protected virtual void OnSEMUpdated(object sender, PropertyChangedEventArgs e)
    {
        var semModel = (ISEMModel)sender;
        // A SEM that has become temporary leaves both good lists, and through their Remove events
        // any slot holding it is reassigned.
        if (semModel.IsTemp)
        {
            GoodPlasticSEMs.Remove(semModel);
            GoodCompositeSEMs.Remove(semModel);
            return;
        }

        if (semModel.SemModel is PlasticSettings)
        {
            // The Contains check keeps repeated property changes from listing the same SEM twice.
            if(!GoodPlasticSEMs.Contains(semModel))
                GoodPlasticSEMs.Add(semModel);
        }

        if (semModel.SemModel is CompositeSettings)
        {
            if (!GoodCompositeSEMs.Contains(semModel))
                GoodCompositeSEMs.Add(semModel);
        }
    }

    /// <summary>
    /// Null input and any SEM whose Id is already present are ignored, so ids stay unique in
    /// CurrentSessionSEMs.
    /// </summary>
    public virtual void AddNewSEMModel(ISEMModel semModel)
    {
        if (semModel is null)
            return;

        var existing = CurrentSessionSEMs.Where(x => x.Id == semModel.Id);
        if (existing.Any())
            return;
            
        semModel.PropertyChanged += OnSEMUpdated;
        // The Add raises CurrentSessionSEMsCollectionChanged, which files the item into a good
        // list when it qualifies.
        CurrentSessionSEMs.Add(semModel);
    }

    /// <summary>
    /// Only a SEM already in CurrentSessionSEMs is handled; anything else is ignored.
    /// </summary>
    public virtual void RemoveSEMModel(ISEMModel semModel)
    {
        if (semModel is null || !CurrentSessionSEMs.Contains(semModel))
            return;

        semModel.PropertyChanged -= OnSEMUpdated;
        // The Remove raises CurrentSessionSEMsCollectionChanged, which drops the item from the
        // good lists and refills affected slots.
        CurrentSessionSEMs.Remove(semModel);
        semModel.Dispose();
    }

    protected virtual void DeleteAllSEMModels()
    {
        // Walks from the end so that removing an item never shifts the index of one still to be
        // visited.
        for (var i = CurrentSessionSEMs.Count - 1; i >= 0; i--)
        {
            var semModel = CurrentSessionSEMs[i];
            semModel.PropertyChanged -= OnSEMUpdated;
            semModel.Dispose();
            CurrentSessionSEMs.Remove(semModel);
        }
    }

    protected virtual void ModifySlotsByNew(ISEMModel newItem)
    {
        // A SEM without SemModel changes no slot; otherwise its type selects the plastic or the
        // composite slot group.
        if (newItem.SemModel != null)
        {
            if (newItem.SemModel is PlasticSettings)
            {
                // With no bad SEM passed, only empty slots match, so the new SEM fills gaps and
                // never replaces an occupied slot.
                ModifySlotsP(goodSEMP: newItem);
            }

            if (newItem.SemModel is CompositeSettings)
            {
                ModifySlotsC(goodSEMC: newItem);
            }
        }
    }

    protected virtual void ModifySlotsByOld(ISEMModel oldItem)
    {
        // Both groups are tried because the removed item's type is not checked; a slot of the
        // other group matches only when it is empty.
        ModifySlotsP(oldItem);
        ModifySlotsC(oldItem);
    }

    protected virtual void ModifySlotsP(ISEMModel badSEM = null, ISEMModel goodSEMP = null)
    {
        // The event fires after the removed item has left the list, so first is another SEM or
        // null.
        ISEMModel first = GoodPlasticSEMs.FirstOrDefault(x => x.SemModel is PlasticSettings);

        // Example: Inset0Slot and BrimSlot both hold the removed SEM and GoodPlasticSEMs now
        // starts with A: both become A, while the other slots are left alone unless they are
        // empty.
        if (Inset0Slot is null || Inset0Slot == badSEM)
        {
            Inset0Slot = goodSEMP ?? first;
        }

        if (InsetPlasticSlot is null || InsetPlasticSlot == badSEM)
        {
            InsetPlasticSlot = goodSEMP ?? first;
        }

        if (InfillSolidSlot is null || InfillSolidSlot == badSEM)
        {
            InfillSolidSlot = goodSEMP ?? first;
        }

        if (InfillPlasticCellularSlot is null || InfillPlasticCellularSlot == badSEM)
        {
            InfillPlasticCellularSlot = goodSEMP ?? first;
        }

        if (SupportSlot is null || SupportSlot == badSEM)
        {
            SupportSlot = goodSEMP ?? first;
        }

        if (InterfaceSupportSlot is null || InterfaceSupportSlot == badSEM)
        {
            InterfaceSupportSlot = goodSEMP ?? first;
        }

        if (BrimSlot is null || BrimSlot == badSEM)
        {
            BrimSlot = goodSEMP ?? first;
        }

        if (SkirtSlot is null || SkirtSlot == badSEM)
        {
            SkirtSlot = goodSEMP ?? first;
        }
    }

    /// <summary>
    /// The composite counterpart of ModifySlotsP, covering only the two fiber slots.
    /// </summary>
    protected virtual void ModifySlotsC(ISEMModel badSEM = null, ISEMModel goodSEMC = null)
    {
        // With an empty composite list, first is null, and an empty slot set to null stays
        // unchanged with no refresh.
        ISEMModel first = GoodCompositeSEMs.FirstOrDefault(x => x.SemModel is CompositeSettings);

        if (InsetFiberSlot is null || InsetFiberSlot == badSEM)
        {
            InsetFiberSlot = goodSEMC ?? first;
        }

        if (InfillFiberSlot is null || InfillFiberSlot == badSEM)
        {
            InfillFiberSlot = goodSEMC ?? first;
        }
    }

    #region PropertyChanged

    /// <summary>
    /// Raised after each setter's write, with the property's name from CallerMemberName.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;
    
    #endregion

    #region PropertyChanging

    public event PropertyChangingEventHandler? PropertyChanging;

    #endregion

    /// <summary>
    /// With no subscribers the null-conditional call raises nothing.
    /// </summary>
    protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected virtual void OnPropertyChanging([System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
    }
}
