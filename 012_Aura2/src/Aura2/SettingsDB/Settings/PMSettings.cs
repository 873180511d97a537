/*
 * PMSettings links one profile to one material, plastic or composite, as a row of the
 * ProfileMaterial table. It holds the profile id and two nullable material ids, and each setter
 * raises OnPropertyChanged. It can be loaded from a data row, copied under a new profile with a
 * new identity, or built from a profile id and a material, with the material's runtime type
 * deciding which id slot is filled. The IsContainerFor overloads compare the stored profile id,
 * the resolved material id and the IsTemp flag against their arguments.
 */
using System;
using Aura2.SettingsDB.Attributes;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using Aura2.SettingsDB.Settings.Profile;

namespace Aura2.SettingsDB.Settings;

[TableName("ProfileMaterial")]
public class PMSettings : BaseSettingsContainer
{
    protected Guid _profileGuid;
    protected Guid? _compositeGuid;
    /// <summary>
    /// The material constructor fills only one of these two ids, and the copy constructor copies
    /// both.
    /// </summary>
    protected Guid? _plasticGuid;

    [ForeignKey("Profile")]
    [DataName("ProfileGuid")]
    public Guid ProfileGuid
    {
        get { return _profileGuid; }
        set
        {
            _profileGuid = value;
            OnPropertyChanged(nameof(ProfileGuid));
        }
    }

    [ForeignKey("Composite")]
    [DataName("CompositeGuid")]
    public Guid? CompositeGuid
    {
        get { return _compositeGuid; }
        protected set
        {
            _compositeGuid = value;
            OnPropertyChanged(nameof(CompositeGuid));
        }
    }

    [ForeignKey("Plastic")]
    [DataName("PlasticGuid")]
    public Guid? PlasticGuid
    {
        get { return _plasticGuid; }
        protected set
        {
            _plasticGuid = value;
            OnPropertyChanged(nameof(PlasticGuid));
        }
    }


    /// <summary>
    /// Composite is checked first, so if both ids were set the composite one wins. Throws when
    /// neither is set.
    /// </summary>
    /// <summary>
    /// The profile these settings belong to.
    /// </summary>
    private Guid ParentGuid { get => ProfileGuid; set => ProfileGuid = value; }

    /// <summary>
    /// This is computed on each read, so any comparison that uses it throws when neither material
    /// id is set.
    /// </summary>
    private Guid MaterialGuid => GetMaterialGuid();

    public Guid GetMaterialGuid()
    {
        if (CompositeGuid is not null)
            return CompositeGuid.Value;

        if (PlasticGuid is not null)
            return PlasticGuid.Value;

        throw new Exception("materialGuid is null, what should obviously not happen");
    }


    public PMSettings(DataRow row) :
        base(row) { }

    public PMSettings(PMSettings pmSettings, Guid newParentGuid) :
        base(pmSettings.GetDataRow())
    {
        // This writes ProfileGuid through the private alias and raises a change notice for it.
        ParentGuid = newParentGuid;

        // A new id keeps the copy from sharing identity with the row it was built from.
        Guid = Guid.NewGuid();
        CompositeGuid = pmSettings.CompositeGuid;
        PlasticGuid = pmSettings.PlasticGuid;
    }


    public PMSettings(Guid parentGuid, bool isTemp, IMaterial material) :
        base(isTemp)
    {
        ParentGuid = parentGuid;

        // If the material is neither type, both ids stay null, and later IsContainerFor calls
        // throw through MaterialGuid.
        if (material is PlasticSettings)
            PlasticGuid = material.Guid;
        else if (material is CompositeSettings)
            CompositeGuid = material.Guid;
    }



    /// <summary>
    ///     Checks if the ProfileMaterial is a container for the Plastic or Composite
    /// </summary>
    public bool IsContainerFor(ProfileSettings profile, IMaterial material)
    {
        // For example, a non-temp row for the same profile and material gives false against a temp
        // profile.
        if (ProfileGuid == profile.Guid &&
            MaterialGuid == material.Guid &&
            IsTemp == profile.IsTemp)
        {
            return true;
        }

        return false;
    }



    /// <summary>
    ///     Checks if the ProfileMaterial is a container for the Plastic or Composite
    /// </summary>
    public bool IsContainerFor(IMaterial material)
    {
        // Here the temp flag is taken from the material instead of a profile.
        if (MaterialGuid == material.Guid &&
            IsTemp == material.IsTemp)
        {
            return true;
        }

        return false;
    }


    public bool IsContainerFor(ProfileSettings profile, IMaterial material, bool isTemp)
    {
        // The caller passes the temp flag to compare, so the profile's own IsTemp is ignored.
        if (ProfileGuid == profile.Guid &&
            MaterialGuid == material.Guid &&
            IsTemp == isTemp)
        {
            return true;
        }

        return false;
    }




    public bool IsContainerFor(ProfileSettings profile)
    {
        // The material is not checked, so the material id is never read and this overload cannot
        // throw.
        if (ProfileGuid == profile.Guid &&
            IsTemp == profile.IsTemp)
        {
            return true;
        }

        return false;
    }
}
