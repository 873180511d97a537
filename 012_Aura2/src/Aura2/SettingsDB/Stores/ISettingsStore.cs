using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Aura2.LM.Enums;
using Aura2.SettingsDB.Settings;

namespace Aura2.SettingsDB.Stores;

/// <summary>
/// A settings store as SettingsStore keeps it: the settings in memory, mirrored into the database.
/// </summary>
public interface ISettingsStore<T>
{
    ObservableCollection<T> Settings { get; }
    T CreateAndAdd(bool isTemp);
    T CreateAndAdd(Guid parentGuid, bool isTemp);
    void Add(T item);
    void AddToSettings(T item);
    void WriteToDB(T item);
    void CloneWithSameGuidAndAdd(T item, bool isTemp);
    IList<T> GetAllFromDb();
    void Remove(T settings);
    void RemoveWithoutDB(T settings);
    T Clone(T settings, bool newTemp);
    T Clone(T settings, Guid parentGuid, bool newTemp);
    T CloneWithoutDB(T settings, bool newTemp);
    void ChangeSettingsEdition(Edition edition);
    T Read(Func<T, bool> predicate);
    T Read(Guid guid, bool isTemp);
    IEnumerable<T> ReadByParent(IBaseSettings parent);
    IEnumerable<T> ReadByParent(Guid parentGuid, bool isTemp);
    IEnumerable<T> ReadAll();
    IEnumerable<TResult> ReadAll<TResult>(Func<T, TResult> selector);
}
