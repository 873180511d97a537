using System.Collections.Generic;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Helpers;

public interface IExportImportHelper
{
    void Export<T>(IEnumerable<T> settings, string path) where T : class, IBaseSettings;
    IList<T> Import<T>(string path) where T : class, IBaseSettings;
    void Update<T>(string path, T obj) where T : class, IBaseSettings;
}
