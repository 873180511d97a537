/*
 * Keeps an in-memory observable list of settings objects in step with a database adapter. The
 * constructor loads every stored record and hooks each item's property changes, and the
 * collection's change event hooks items added later and unhooks removed ones. Items flagged IsTemp
 * stay in memory only: adding, editing and removing reach the adapter just for non-temporary
 * items, and WriteToDB turns a temporary item into a persisted one. The factory builds new items
 * and clones, which then go through Add.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Aura2.LM.Enums;
using Aura2.SettingsDB.DataBase;
using Aura2.SettingsDB.Factory;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Stores;

public class SettingsStore<T> : ISettingsStore<T> where T : class, IBaseSettings
{
    private ObservableCollection<T> _settings;
    private readonly ISettingsFactory<T> _settingsFactory;
    private readonly IDataBaseAdapter<T> _dataBaseAdapter;

    public ObservableCollection<T> Settings
    {
        get => _settings;
        private set => _settings = value;
    }

    public SettingsStore(IDataBaseAdapter<T> dataBaseAdapter, ISettingsFactory<T> settingsFactory)
    {
        _dataBaseAdapter = dataBaseAdapter;

        _settingsFactory = settingsFactory;

        // Existing items are hooked one by one here, because the CollectionChanged handler
        // attached below only sees items added or removed after it is attached.
        Settings = _dataBaseAdapter.GetAll();
        foreach (T setting in Settings)
        {
            setting.PropertyChanged += DataSettingsOnPropertyChanged;
        }
        Settings.CollectionChanged += DataSettingsOnCollectionChanged;
        
    }

    public T CreateAndAdd(bool isTemp)
    {
        var t = _settingsFactory.CreateSettings(isTemp);
        Add(t);
        return t;
    }


    public T CreateAndAdd(Guid parentGuid, bool isTemp)
    {
        var t = _settingsFactory.CreateSettings(parentGuid, isTemp);
        Add(t);
        return t;
    }

    /// <summary>
    /// Persists before adding to the list, so when the add raises CollectionChanged and the item
    /// gets its property handler, the record already exists for later updates.
    /// </summary>
    public void Add(T item)
    {
        if (!item.IsTemp)
        {
            _dataBaseAdapter.AddToDb(item);
        }
        Settings.Add(item);
    }

    /// <summary>
    /// Unlike Add, this never calls the adapter, even for a non-temporary item.
    /// </summary>
    public void AddToSettings(T item)
    {
        Settings.Add(item);
    }

    public void WriteToDB(T item)
    {
        _dataBaseAdapter.WriteToDb(item);
       // IsTemp is cleared only after the write, so later property edits go to the adapter as
       // updates.
       item.IsTemp = false;
    }

    public void CloneWithSameGuidAndAdd(T item, bool isTemp)
    {
        var t = _settingsFactory.CreateSettings(item);
        // The clone shares the source Guid, so a temporary and a persisted copy can coexist and
        // Read(guid, isTemp) tells them apart by the flag; two copies with the same Guid and the
        // same flag would make that lookup throw.
        t.Guid = item.Guid;
        t.IsTemp = isTemp;
        Add(t);

    }

    public IList<T> GetAllFromDb()
    {
        return _dataBaseAdapter.GetAll().ToList();
    }

    /// <summary>
    /// Temporary items change only in memory; only persisted ones are pushed to the adapter.
    /// </summary>
    private void DataSettingsOnPropertyChanged(T item)
    {
        if (!item.IsTemp)
        {
            _dataBaseAdapter.Update(item);
        }
    }
    private void DataSettingsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // If the sender is not a T, the cast yields null and the overload above then fails on
        // item.IsTemp.
        DataSettingsOnPropertyChanged(sender as T);
    }

    public void Remove(T settings)
    {
        // Removing from the list first also unhooks the item through CollectionChanged, so no
        // update is sent for it after the delete.
        RemoveWithoutDB(settings);
        if (!settings.IsTemp)
        {
            _dataBaseAdapter.Delete(settings.Guid);
        }
    }

    public void RemoveWithoutDB(T settings)
    {
        Settings.Remove(settings);
    }

    public T Clone(T settings, bool newTemp)
    {
        T newSettings = _settingsFactory.CreateSettings(settings);
        newSettings.IsTemp = newTemp;
        Add(newSettings);
        return newSettings;
    }

    public T Clone(T settings, Guid parentGuid, bool newTemp)
    {
        T newSettings = _settingsFactory.CreateSettings(settings, parentGuid);
        newSettings.IsTemp = newTemp;
        Add(newSettings);
        return newSettings;
    }
    public T CloneWithoutDB(T settings, bool newTemp)
    {
        T newSettings = _settingsFactory.CreateSettings(settings);
        newSettings.IsTemp = newTemp;
        return newSettings;
    }

    public void ChangeSettingsEdition(Edition edition)
    {
        Settings.ForEach(s => s.SettingsEdition = edition);
    }
    public T Read(Func<T, bool> predicate)
    {
        return Settings.FirstOrDefault(predicate);
    }

    public T Read(Guid guid, bool isTemp)
    {
        // SingleOrDefault returns null when nothing matches and throws when more than one item
        // matches the Guid and flag.
        return Settings.SingleOrDefault(a => a.Guid == guid && a.IsTemp == isTemp);
    }

    public IEnumerable<T> ReadByParent(IBaseSettings parent)
    {
        // The Cast is deferred, so an item that does not implement IBaseSettingsWithParent throws
        // only when the result is enumerated.
        return Settings.Cast<IBaseSettingsWithParent>()
            .Where(a => a.ParentGuid == parent.Guid && a.IsTemp == parent.IsTemp).Cast<T>();
    }

    public IEnumerable<T> ReadByParent(Guid parentGuid, bool isTemp)
    {

        return Settings.Cast<IBaseSettingsWithParent>()
            .Where(a => a.ParentGuid == parentGuid && a.IsTemp == isTemp).Cast<T>();
    }

    public IEnumerable<T> ReadAll()
    {
        // Returns the live collection itself, so it reflects later adds and removes.
        return Settings;
    }

    public IEnumerable<TResult> ReadAll<TResult>(Func<T, TResult> selector)
    {
        return Settings.Select(selector);
    }
    private void DataSettingsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            foreach (INotifyPropertyChanged item in e.NewItems)
            {
                item.PropertyChanged += DataSettingsOnPropertyChanged;
            }
        }
        else if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            foreach (INotifyPropertyChanged item in e.OldItems)
            {
                item.PropertyChanged -= DataSettingsOnPropertyChanged;
            }
        }
    }
}
