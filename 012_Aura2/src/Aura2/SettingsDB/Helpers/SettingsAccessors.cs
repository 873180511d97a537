using System;
using System.Linq;
using System.Reflection;
using Aura2.SettingsDB.Attributes;
using Aura2.SettingsDB.Settings;
using Aura2.SettingsDB.Settings.Profile;
using Aura2.SettingsDB.ValueGeneric;

namespace Aura2.SettingsDB
{
    /// <summary>
    /// Raises a settings object's change notice from outside it, through the handler name its
    /// PrivateNames expose.
    /// </summary>
    public static class ChangeNotifier2
    {
        public static void Notify(BaseSettings settings, string propertyName) => RaisePropertyChanged(settings, propertyName);

        public static void RaisePropertyChanged(BaseSettings settings, string propertyName)
        {
            var handler = typeof(BaseSettings).GetMethod(BaseSettings.PrivateNames.OnPropertyChangedName,
                BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            handler!.Invoke(settings, new object?[] { propertyName });
        }
    }

    public static class VersionCalculator3
    {
        public static ValueMaxMin<int> GetVersion(PrinterSettings printer) => printer.Version;
    }

    public static class DBHelper
    {
        public static ValueMaxMin<int> GetVersion(ProfileSettings profile) => profile.Version;

        public static void SetGuid(BaseSettings settings, Guid guid) => settings.SetGuid(guid);
    }

    /// <summary>
    /// Gives settings looked up in the database by GUID their identity.
    /// </summary>
    public static class SettingsLoader
    {
        public static void Init(BaseSettings settings, Guid guid) => settings.SetGuid(guid);
    }

    public static class ThicknessCalculator
    {
        public static ValueMaxMin<double> GetFirstLayerHeight(ProfileSettings profile) => profile.FLThickness;
    }

    public static class FiberThicknessCalculator
    {
        public static ValueMaxMin<double> GetLayerHeight(ProfileSettings profile) => profile.FiberFLThickness;
    }

    public static class LayerSettingsProvider
    {
        public static ValueMaxMin<double> GetLayerHeight(ProfileSettings profile) => profile.MacroLayerHeight;
    }

    /// <summary>
    /// The angle list the fibre solid infill is checked and laid out with.
    /// </summary>
    public static class SettingsSummarizer
    {
        public static ValueSimple<string> GetCalculatedParameters(ProfileSettings profile) => profile.InfillFSolidAngleList;
    }

    /// <summary>
    /// Completes a profile copy: every stored value the base copy left unset is cloned from the
    /// source, so the copy shares no value object with it.
    /// </summary>
    public static class ProfileSettingsHelper
    {
        public static void CopyToThis(ProfileSettings target, ProfileSettings source)
        {
            var properties = typeof(ProfileSettings).GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(DataNameAttribute), false).Any() && p.CanWrite);
            foreach (var property in properties)
            {
                if (property.GetValue(target) == null && property.GetValue(source) is ICloneable value)
                {
                    property.SetValue(target, value.Clone());
                }
            }
        }
    }

    public static class Unit
    {
        /// <summary>
        /// Micrometres in one millimetre.
        /// </summary>
        public const int um1 = 1000;
    }
}
