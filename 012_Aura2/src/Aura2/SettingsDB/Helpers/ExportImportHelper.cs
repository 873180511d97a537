/*
 * Moves settings objects between callers and a store at a path, using adapters from the injected
 * factory. Each operation gets a fresh adapter for its path, does one job with it and disposes it,
 * so no adapter is kept between calls.
 */
using System.Collections.Generic;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Helpers
{
    public class ExportImportHelper : IExportImportHelper
    {
        private readonly IAdapterFactory _adapterFactory;

        public ExportImportHelper(IAdapterFactory adapterFactory)
        {
            _adapterFactory = adapterFactory;
        }

        public void Export<T>(IEnumerable<T> settings, string path) where T : class, IBaseSettings
        {
            var adapter = _adapterFactory.GetAdapter<T>(path);
            // Settings are written one at a time in enumeration order. An empty sequence still
            // creates and disposes an adapter.
            foreach (var setting in settings)
            {
                adapter.WriteToDb(setting);
            }

            adapter.Dispose();
        }

        public IList<T> Import<T>(string path) where T : class, IBaseSettings
        {
            var adapter = _adapterFactory.GetAdapter<T>(path);
            var result = adapter.GetAll();
            adapter.Dispose();

            return result;
        }

        public void Update<T>(string path, T obj) where T : class, IBaseSettings
        {
            var adapter = _adapterFactory.GetAdapter<T>(path);
            adapter.Update(obj);
            adapter.Dispose();
        }
    }
}
