/*
 * Holds one bundle of print settings: a printer, a profile, eight plastic extrusion-setting
 * families and two composite ones. Two copy constructors take the printer and every family from an
 * existing set and build a new ProfileTotal from that whole set plus a layup rule or a mask part.
 * The list methods collect the families for iteration. GetSizesByEntityTypes turns profile values
 * into a size table keyed by extrusion type. Properties are get-only, so nothing in this class
 * reassigns them after construction.
 */
using Aura2.Aura.Models.Entities.PrintData;
using Aura2.Aura.Models.Entities.Project;
using Aura2.Aura.Models.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Aura2.Aura.Models.Entities.Total
{
  /// <summary>
  /// Класс полного набора настроек
  /// </summary>
  public class SettingsSetTotal
  {
    #region Properties

    /// <summary>
    /// Every value in the size table is read from Profile, so the profile must be set before
    /// GetSizesByEntityTypes is called.
    /// </summary>
    public virtual PrinterTotal Printer { get; }
    public virtual ProfileTotal Profile { get; }
    /// <summary>
    /// Plastic families are never null-checked in this class, and GetPlasticSEMs adds a null one
    /// like any other value.
    /// </summary>
    public virtual SEMPlasticTotal Inset0SEM { get; }
    public virtual SEMPlasticTotal InsetXPSEM { get; }
    public virtual SEMPlasticTotal InfillPSolidSEM { get; }
    public virtual SEMPlasticTotal InfillPCellularSEM { get; }
    public virtual SEMPlasticTotal SupportSEM { get; }
    public virtual SEMPlasticTotal SupportInterfaceSEM { get; }
    public virtual SEMPlasticTotal BrimSEM { get; }
    public virtual SEMPlasticTotal SkirtSEM { get; }
    /// <summary>
    /// Composite families are null-checked before every use here, so a set without composite
    /// settings still works: such families are left out of GetCompositeSEMs, and the
    /// InsetXfComposite entry becomes all zeros.
    /// </summary>
    public virtual SEMCompositeTotal InsetXFSEM { get; }
    public virtual SEMCompositeTotal InfillFSEM { get; }

    #endregion Properties

    #region Constructors

    /// <summary>
    /// Leaves every property null; since it is protected, only derived types can create such an
    /// instance.
    /// </summary>
    protected SettingsSetTotal()
    {
    }

    /// <summary>
    /// Stores each argument as given, without null checks, in the same order as the parameters.
    /// </summary>
    public SettingsSetTotal(PrinterTotal printer, ProfileTotal profile, SEMPlasticTotal inset0SEM, SEMPlasticTotal insetXpsem, SEMPlasticTotal infillPSolidSEM, SEMPlasticTotal infillPCellularSEM, SEMPlasticTotal supportSEM, SEMPlasticTotal supportInterfaceSEM, SEMPlasticTotal brimSEM, SEMPlasticTotal skirtSEM, SEMCompositeTotal insetXfsem, SEMCompositeTotal infillFsem)
    {
      Printer = printer;
      Profile = profile;
      Inset0SEM = inset0SEM;
      InsetXPSEM = insetXpsem;
      InfillPSolidSEM = infillPSolidSEM;
      InfillPCellularSEM = infillPCellularSEM;
      SupportSEM = supportSEM;
      SupportInterfaceSEM = supportInterfaceSEM;
      BrimSEM = brimSEM;
      SkirtSEM = skirtSEM;
      InsetXFSEM = insetXfsem;
      InfillFSEM = infillFsem;
    }

    /// <summary>
    /// Копия набора настроек с профилем для правила выкладки
    /// </summary>
    public SettingsSetTotal(SettingsSetTotal settingsSet, LayupRule layupRule)
    {
      Printer = settingsSet.Printer;
      // Only the profile differs from the source set; it is built from the whole source set, not
      // just its profile, together with the layup rule. Every other member is taken from the
      // source unchanged.
      Profile = new ProfileTotal(settingsSet, layupRule);
      Inset0SEM = settingsSet.Inset0SEM;
      InsetXPSEM = settingsSet.InsetXPSEM;
      InfillPSolidSEM = settingsSet.InfillPSolidSEM;
      InfillPCellularSEM = settingsSet.InfillPCellularSEM;
      SupportSEM = settingsSet.SupportSEM;
      SupportInterfaceSEM = settingsSet.SupportInterfaceSEM;
      BrimSEM = settingsSet.BrimSEM;
      SkirtSEM = settingsSet.SkirtSEM;
      InsetXFSEM = settingsSet.InsetXFSEM;
      InfillFSEM = settingsSet.InfillFSEM;
    }

    /// <summary>
    /// Копия набора настроек с профилем для части маски
    /// </summary>
    public SettingsSetTotal(SettingsSetTotal settingsSet, MaskPart maskPart)
    {
      Printer = settingsSet.Printer;
      // Same as the layup-rule copy, except the new profile is built from the source set and the
      // mask part.
      Profile = new ProfileTotal(settingsSet, maskPart);
      Inset0SEM = settingsSet.Inset0SEM;
      InsetXPSEM = settingsSet.InsetXPSEM;
      InfillPSolidSEM = settingsSet.InfillPSolidSEM;
      InfillPCellularSEM = settingsSet.InfillPCellularSEM;
      SupportSEM = settingsSet.SupportSEM;
      SupportInterfaceSEM = settingsSet.SupportInterfaceSEM;
      BrimSEM = settingsSet.BrimSEM;
      SkirtSEM = settingsSet.SkirtSEM;
      InsetXFSEM = settingsSet.InsetXFSEM;
      InfillFSEM = settingsSet.InfillFSEM;
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Формирование списка пластиковых семейств настроек
    /// </summary>
    public virtual List<SEMPlasticTotal> GetPlasticSEMs()
    {
      // Families are tested in a fixed order, so the list order is always Inset0, InsetXP, solid
      // infill, cellular infill, support, support interface, brim, skirt, minus any that are
      // skipped.
      var result = new List<SEMPlasticTotal>();
      // A family is skipped only when the same value already appears more than three times in the
      // list. For example, if one object fills all eight properties, the checks see counts of 0,
      // 1, 2 and 3 and add it, then see 4 and skip the rest, so the list holds four entries.
      if (!ExceedsThreshold(Inset0SEM))
        result.Add(Inset0SEM);
      if (!ExceedsThreshold(InsetXPSEM))
        result.Add(InsetXPSEM);
      if (!ExceedsThreshold(InfillPSolidSEM))
        result.Add(InfillPSolidSEM);
      if (!ExceedsThreshold(InfillPCellularSEM))
        result.Add(InfillPCellularSEM);
      if (!ExceedsThreshold(SupportSEM))
        result.Add(SupportSEM);
      if (!ExceedsThreshold(SupportInterfaceSEM))
        result.Add(SupportInterfaceSEM);
      if (!ExceedsThreshold(BrimSEM))
        result.Add(BrimSEM);
      if (!ExceedsThreshold(SkirtSEM))
        result.Add(SkirtSEM);
      return result;

      // The local function captures result, so each check counts the entries added earlier in the
      // same call. It compares with ==, which is reference equality for classes unless the type
      // overloads the operator.
      bool ExceedsThreshold(ISEMTotal sem) => result.Count(par => par == sem) > 3;
    }
    /// <summary>
    /// Формирование списка композитных семейств настроек
    /// </summary>
    public virtual List<SEMCompositeTotal> GetCompositeSEMs()
    {
      // Null composite families are left out, so the list has zero, one or two entries, with
      // InsetXF always before InfillF.
      var result = new List<SEMCompositeTotal>();
      if (InsetXFSEM != null && !ExceedsThreshold(InsetXFSEM))
        result.Add(InsetXFSEM);
      if (InfillFSEM != null && !ExceedsThreshold(InfillFSEM))
        result.Add(InfillFSEM);
      return result;

      bool ExceedsThreshold(SEMCompositeTotal sem) => result.Count(par => par == sem) > 3;
    }

    /// <summary>
    /// Формирование словаря размеров по типам екструзий
    /// </summary>
    /// <returns>Словарь размеров по типам екструзий</returns>
    public virtual Dictionary<EntityType, EntityTypeSize> GetSizesByEntityTypes
      ()
    {
      // A new dictionary is built on each call, so callers may change it freely. Most entries pass
      // WallLineCount as the first value and a profile width and height divided by 9.0. The third
      // value is LineWidth either unchanged or divided by LayerHeight or by one of the divisors.
      // Many extrusion types share identical sizes. InnerSkinExPassed and InfillP set the last two
      // values to zero. InsetXfComposite takes its line count from the composite part of
      // InsetXFSEM and becomes all zeros when that family is null. A duplicate key would make the
      // initializer throw.
      return new Dictionary<EntityType, EntityTypeSize>()
      {
        {EntityType.Inset0, new EntityTypeSize( Profile.WallLineCount, Profile.InsetWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.InsetHeight / 9.0 ) },
        {EntityType.Inset0R, new EntityTypeSize( Profile.WallLineCount, Profile.InsetWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.InsetHeight / 9.0 ) },
        {EntityType.Inset0Passed, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth / Profile.InfillDivisor, Profile.InfillHeight / 9.0 )},
        {EntityType.Support, new EntityTypeSize( Profile.WallLineCount, Profile.InsetWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.InsetHeight / 9.0 ) },
        {EntityType.SupportR, new EntityTypeSize( Profile.WallLineCount, Profile.InsetWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.InsetHeight / 9.0 ) },
        {EntityType.Bridge, new EntityTypeSize( Profile.WallLineCount, Profile.SupportWidth / 9.0, Profile.LineWidth / Profile.SupportDivisor, Profile.SupportHeight / 9.0 ) },
        {EntityType.InnerSkin, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.Inset, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetR, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetFr, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXplus, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXminus, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXf, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXplusR, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXminusR, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXfR, new EntityTypeSize( Profile.WallLineCount, Profile.InfillWidth / 9.0, Profile.LineWidth, Profile.InfillHeight / 9.0 )},
        {EntityType.InsetXpA, new EntityTypeSize( Profile.WallLineCount, Profile.BrimWidth / 9.0, Profile.LineWidth / Profile.InfillDivisor, Profile.BrimWidth / 9.0 )},
        {EntityType.InsetXfA, new EntityTypeSize( Profile.WallLineCount, Profile.ProfileWidth / 9.0, Profile.LineWidth / Profile.ProfileDivisor, Profile.ProfileHeight / 9.0 )},
        {EntityType.Inset0Ex, new EntityTypeSize( Profile.WallLineCount, Profile.ProfileWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.ProfileHeight / 9.0 )},
        {EntityType.InsetExplus, new EntityTypeSize( Profile.WallLineCount, Profile.ProfileWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.ProfileDepth / 9.0 )},
        {EntityType.InnerSkinEx, new EntityTypeSize( Profile.WallLineCount, Profile.ProfileWidth / 9.0, Profile.LineWidth / Profile.LayerHeight, Profile.ProfileHeight / 9.0 )},
        {EntityType.InnerSkinExPassed, new EntityTypeSize( Profile.WallLineCount, Profile.SkirtDistance / 9.0, 0.0, 0.0 )},
        {EntityType.InfillP, new EntityTypeSize( Profile.WallLineCount, Profile.SkirtWidth / 9.0, 0.0, 0.0 )},
        {EntityType.InsetXfEx, new EntityTypeSize( Profile.WallLineCount, Profile.InsetXfWidth / 9.0, Profile.LineWidth, Profile.InsetXfWidth / 9.0 )},
        {EntityType.InsetXfComposite, InsetXFSEM != null
          ? new EntityTypeSize( InsetXFSEM.Composite.LineCount, Profile.InsetXfWidth / 9.0, 0.0, 0.0 )
          : new EntityTypeSize( 0.0, 0.0, 0.0, 0.0 )},
        {EntityType.InfillFp, new EntityTypeSize( Profile.WallLineCount, Profile.InfillFWidth / 9.0, Profile.LineWidth, Profile.InfillFWidth / 9.0 )},
      };
    }
    #endregion Public Methods
  }
}
