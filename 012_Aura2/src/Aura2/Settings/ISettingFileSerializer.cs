/*
 * Loads, imports, saves, exports and removes settings mementos and sessions, and checks file
 * existence. The generic methods work over ISettingsMemento types.
 */
using System.Collections.Generic;
using Aura2.Settings.Memento;

namespace Aura2.Settings
{
    public interface ISettingFileSerializer
    {
        ISessionMemento GetLastSession();
        ISessionMemento ImportSession(string path);
        /// <summary>
        /// GetUsers, GetDefaults and Import are constrained to ISettingsMemento. SaveMemento takes
        /// any object, and ExportMementos needs only a class.
        /// </summary>
        IEnumerable<T> GetUsers<T>() where T : ISettingsMemento;
        IEnumerable<T> GetDefaults<T>() where T : ISettingsMemento;
        IEnumerable<T> Import<T>(string path) where T : ISettingsMemento;
        /// <summary>
        /// Takes a memento to give it a unique name. Nothing is returned, so any change stays on
        /// the passed object.
        /// </summary>
        void UpdateNameToUnique(ISettingsMemento memento);
    void SaveMemento(object memento);
        void ExportMementos<T>(IEnumerable<T> mementos, string path) where T : class;
        bool FileExists(string path);
        void RemoveMemento(ISettingsMemento memento);
    }
}
