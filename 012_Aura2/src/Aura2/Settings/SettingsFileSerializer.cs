/*
 * Maps settings mementos (materials of two kinds, printers, profiles and sessions) to JSON files
 * under the user's application data folder, and reads, writes, imports, exports and deletes them.
 * The typed entry points (GetUsers, GetDefaults, Import) dispatch on the requested interface type
 * to private helpers, which go through one of two GetMementosFromFolder overloads. A memento's
 * file path comes from GetFolderType's flags, which GetFolder, GetMementoNameFolder and
 * GetExtension turn into a directory, file name and extension. Files read from the folders are
 * rewritten at once in the one-object-per-line format that ExportMementosToFile writes. All folder
 * segments are static and fixed by the static constructor before any member runs.
 */
using Aura2.Settings.Memento;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace Aura2.Settings {
    [ExcludeFromCodeCoverage]
    public sealed partial class SettingsFileSerializer : ISettingFileSerializer
    {
        /// <summary>
        /// Path segments set once in the static constructor; GetFolder and the folder readers join
        /// them in the order AppData, root, manufacturer, category, material subfolder, then
        /// defaults or users.
        /// </summary>
        static private readonly string sAppDataFolder;
        static private readonly string sRootFolder;
        static private readonly string sManufacturerFolder;
        static private readonly string sMaterialsFolder;
        static private readonly string sSessionsFolder;
        static private readonly string sPrintersFolder;
        static private readonly string sProfilesFolder;
        static private readonly string sMaterialsPFolder;
        static private readonly string sMaterialsFFolder;
        static private readonly string sDefaultsFolder;
        static private readonly string sUsersFolder;

        /// <summary>
        /// True selects the Default flag and false the User flag, so each memento carries exactly
        /// one owner flag.
        /// </summary>
        internal static Folders GetFolders(bool isDefault) => isDefault ? Folders.Default : Folders.User;

        private IEnumerable<IMaterialPMemento> GetDefaultsMaterialsMementos() => GetMementosFromFolder<MaterialPMemento>(true);
        private IEnumerable<IMaterialFMemento> GetDefaultsFilaMaterialsMementos() => GetMementosFromFolder<MaterialFMemento>(true);
        private IEnumerable<IMaterialPMemento> GetMaterialsMementos() => GetMementosFromFolder<MaterialPMemento>(false);
        private IEnumerable<IMaterialFMemento> GetFilaMaterialsMementos() => GetMementosFromFolder<MaterialFMemento>(false);
        /// <summary>
        /// ToList reads and parses the whole file during this call, so parse errors surface here;
        /// the other Import helpers stay lazy and fail only when enumerated.
        /// </summary>
        public IEnumerable<IMaterialPMemento> ImportMaterialsP(string path) => GetMementosFromFolder<MaterialPMemento>(path).ToList();
        private IEnumerable<IMaterialFMemento> ImportMaterialsF(string path) => GetMementosFromFolder<MaterialFMemento>(path);
        private IEnumerable<IPrinterMemento> GetPrintersMementos() => GetMementosFromFolder<PrinterMemento>(false);
        private IEnumerable<IPrinterMemento> GetDefaultsPrinterMementos() => GetMementosFromFolder<PrinterMemento>(true);
        private IEnumerable<IPrinterMemento> ImportPrinters(string path) => GetMementosFromFolder<PrinterMemento>(path);
        private IEnumerable<IProfileMemento> GetProfilesMementos() => GetMementosFromFolder<ProfileMemento>(false);
        private IEnumerable<IProfileMemento> GetDefaultsProfileMementos() => GetMementosFromFolder<ProfileMemento>(true);
        private IEnumerable<IProfileMemento> ImportProfiles(string path) => GetMementosFromFolder<ProfileMemento>(path);
        public ISessionMemento GetLastSession() => ReadLastSession();
        /// <summary>
        /// If the file is missing, the reader yields a single null, so First returns null instead
        /// of throwing.
        /// </summary>
        public ISessionMemento ImportSession(string path) => GetMementosFromFolder<SessionMemento>(path).First();

        /// <summary>
        /// T must be one of the four interface types exactly; a concrete class or the session
        /// interface falls through to null. The result can also be null when the folder holds no
        /// matching files.
        /// </summary>
        public IEnumerable<T> GetUsers<T>() where T : Memento.ISettingsMemento
        {
            var type = typeof(T);
            if (type == typeof(IMaterialPMemento))
                return (IEnumerable<T>)GetMaterialsMementos();

            if (type == typeof(IMaterialFMemento))
                return (IEnumerable<T>)GetFilaMaterialsMementos();

            if (type == typeof(IPrinterMemento))
                return (IEnumerable<T>)GetPrintersMementos();

            if (type == typeof(IProfileMemento))
                return (IEnumerable<T>)GetProfilesMementos();

            return null;
        }

        /// <summary>
        /// Same dispatch as GetUsers but reads the defaults folders, with the same null results for
        /// unknown types or empty folders.
        /// </summary>
        public IEnumerable<T> GetDefaults<T>() where T : Memento.ISettingsMemento
        {
            var type = typeof(T);
            if (type == typeof(IMaterialPMemento))
                return (IEnumerable<T>)GetDefaultsMaterialsMementos();

            if (type == typeof(IMaterialFMemento))
                return (IEnumerable<T>)GetDefaultsFilaMaterialsMementos();

            if (type == typeof(IPrinterMemento))
                return (IEnumerable<T>)GetDefaultsPrinterMementos();

            if (type == typeof(IProfileMemento))
                return (IEnumerable<T>)GetDefaultsProfileMementos();

            return null;
        }

        /// <summary>
        /// Reads a file written by ExportMementos, one JSON object per line, and returns null for
        /// unsupported T.
        /// </summary>
        public IEnumerable<T> Import<T>(string path) where T : Memento.ISettingsMemento
        {
            var type = typeof(T);
            if (type == typeof(IMaterialPMemento))
                return (IEnumerable<T>)ImportMaterialsP(path);

            if (type == typeof(IMaterialFMemento))
                return (IEnumerable<T>)ImportMaterialsF(path);

            if (type == typeof(IPrinterMemento))
                return (IEnumerable<T>)ImportPrinters(path);

            if (type == typeof(IProfileMemento))
                return (IEnumerable<T>)ImportProfiles(path);

            return null;
        }

        /// <summary>
        /// Combines category, material kind and owner flags. Printers and profiles are matched by
        /// their concrete classes, so another implementation of those interfaces gets None.
        /// </summary>
        private Folders GetFolderType(object memento)
        {
            if (memento is IMaterialPMemento m1)
                return Folders.Materials | Folders.MaterialP | GetFolders(m1.IsDefault());

            if (memento is IMaterialFMemento m2)
                return Folders.Materials | Folders.MaterialF | GetFolders(m2.IsDefault());

            if (memento is PrinterMemento p)
                return Folders.Printer | GetFolders(p.IsDefault());

            if (memento is ProfileMemento pr)
                return Folders.Profile | GetFolders(pr.IsDefault());

            if (memento is SessionMemento)
                return Folders.Session;

            return Folders.None;
        }

        /// <summary>
        /// Later matches overwrite earlier ones, but GetFolderType sets only one category and one
        /// owner. Example: a default P material gives AppData, root, manufacturer, materials, P
        /// subfolder, defaults; None gives just the first three segments.
        /// </summary>
        private string GetFolder(object memento)
        {
            var type = GetFolderType(memento);
            var folderPath = string.Empty;
            var subFolderPath = string.Empty;
            var ownerFolderPath = string.Empty;

            if (type.HasFlag(Folders.Materials))
                folderPath = sMaterialsFolder;

            if (type.HasFlag(Folders.Printer))
                folderPath = sPrintersFolder;

            if (type.HasFlag(Folders.Profile))
                folderPath = sProfilesFolder;

            if (type.HasFlag(Folders.Session))
                folderPath = sSessionsFolder;

            if (type.HasFlag(Folders.MaterialP))
                subFolderPath = sMaterialsPFolder;

            if (type.HasFlag(Folders.MaterialF))
                subFolderPath = sMaterialsFFolder;

            if (type.HasFlag(Folders.Default))
                ownerFolderPath = sDefaultsFolder;

            if (type.HasFlag(Folders.User))
                ownerFolderPath = sUsersFolder;

            var paths = new List<string> { sAppDataFolder, sRootFolder, sManufacturerFolder };

            if (folderPath != string.Empty)
                paths.Add(folderPath);

            if (subFolderPath != string.Empty)
                paths.Add(subFolderPath);

            if (ownerFolderPath != string.Empty)
                paths.Add(ownerFolderPath);

            return Path.Combine(paths.ToArray());
        }

        /// <summary>
        /// The base file name comes from the string table by numeric id, one entry per category;
        /// with no category flag it stays empty.
        /// </summary>
        private string GetMementoNameFolder(object memento)
        {
            var type = GetFolderType(memento);
            var name = string.Empty;

            if (type.HasFlag(Folders.MaterialP))
                name = StringTable.GetFormatString(70539);

            if (type.HasFlag(Folders.MaterialF))
                name = StringTable.GetFormatString(70655);

            if (type.HasFlag(Folders.Printer))
                name = StringTable.GetFormatString(70608);

            if (type.HasFlag(Folders.Profile))
                name = StringTable.GetFormatString(70603);

            if (type.HasFlag(Folders.Session))
                name = StringTable.GetFormatString(70605);

            return name;
        }


        /// <summary>
        /// Joins with a backslash, so the path assumes Windows separators; the name depends only on
        /// the memento's category, not on the memento's own values.
        /// </summary>
        public string GetPath(object memento)
        {
            var folder = GetFolder(memento);
            var name = GetMementoNameFolder(memento);
            var extension = GetExtension(memento);
            var path = folder + @"\" + name + extension;
            return path;
        }

        /// <summary>
        /// Each kind supplies its own extension; unrecognised objects get an empty one.
        /// </summary>
        private string GetExtension(object type)
        {
            if (type is IMaterialPMemento m1)
                return m1.GetFileExtension();

            if (type is IMaterialFMemento m2)
                return m2.GetFileExtension();

            if (type is IPrinterMemento m3)
                return m3.GetFileExtension();

            if (type is IProfileMemento pf)
                return pf.GetFileExtension();

            if (type is ISessionMemento s)
                return s.GetFileExtension();

            return "";
        }

        /// <summary>
        /// Only mutates the memento through its ChangeGuid method; the reference itself is never
        /// reassigned.
        /// </summary>
        private void ChangeGuid(ref ISettingsMemento memento, string guid)
        {
            if (memento is IMaterialPMemento materialP)
                materialP.ChangeGuid(guid);

            if (memento is IMaterialFMemento materialF)
                materialF.ChangeGuid(guid);

            if (memento is IPrinterMemento printer)
                printer.ChangeGuid(guid);

            if (memento is IProfileMemento profile)
                profile.ChangeGuid(guid);

            if (memento is ISessionMemento session)
                session.ChangeGuid(guid);
        }

        /// <summary>
        /// Leaves the memento untouched when its path is free. Otherwise it tries base name plus
        /// "_1" plus a string-table suffix, then "_2", and so on, passing each candidate to the
        /// memento's ChangeGuid and stopping at the first one whose GetPath does not exist.
        /// </summary>
        public void UpdateNameToUnique(ISettingsMemento memento)
        {
            var i = 1;
            var path = GetPath(memento);
            var directory = GetMementoNameFolder(memento);

            if (!File.Exists(path))
                return;

            while (true)
            {
                var newFilename = directory + "_" + i + StringTable.GetFormatString(70460);
                ChangeGuid(ref memento, newFilename);
                if (File.Exists(GetPath(memento)))
                {
                    i++;
                    continue;
                }

                break;
            }
        }

        /// <summary>
        /// Writes one indented-free JSON document, overwriting any existing file; the target
        /// directory must already exist or File.CreateText throws.
        /// </summary>
        public void SaveMemento(object memento)
        {
            try
            {
                var path = GetPath(memento);
                using var file = File.CreateText(path);
                var serializer = new JsonSerializer();
                serializer.Serialize(file, memento);
            }
            catch (Exception)
            {
                // Any failure, including a missing directory or an access error, is replaced by
                // this generic exception without the original as its inner exception.
                throw new Exception("Cannot save settings to hard drive.");
            }
        }

        /// <summary>
        /// Returns after the first file that Directory.GetFiles lists, and the order of that list
        /// is not guaranteed; with no JSON files it returns null. A missing sessions folder makes
        /// GetFiles throw.
        /// </summary>
        private static ISessionMemento ReadLastSession()
        {
            string[] files = Directory.GetFiles(Path.Combine(sAppDataFolder, sRootFolder, sManufacturerFolder,
                sSessionsFolder), "*.json");
            foreach (var file in files)
            {
                using var r = File.OpenText(file);
                var serializer = new JsonSerializer();
                var memento =
                    (SessionMemento)serializer.Deserialize(r, typeof(SessionMemento));
                // The reader must be closed before the same file is recreated for writing, or the
                // open read handle would block the overwrite.
                r.Close();
                // Rewrites the session file as a single JSON line.
                ExportMementosToFile(new List<object> { memento }, file);
                return memento;
            }

            return null;
        }
        /// <summary>
        /// Iterator, so nothing runs until the caller enumerates. Each line is parsed as a separate
        /// object, matching the line-per-object layout ExportMementosToFile writes.
        /// </summary>
        static private IEnumerable<T> GetMementosFromFolder<T>(string path) where T : class
        {
            if (!File.Exists(path))
            {
                // A missing file yields one null element and then ends, rather than an empty
                // sequence.
                yield return default;
                yield break;
            }

            var lines = File.ReadAllLines(path);
            foreach (var line in lines)
            {
                T memento;
                try
                {
                    memento = JsonConvert.DeserializeObject<T>(line);
                }
                catch (JsonSerializationException)
                {
                    // Rethrows the serializer exception as is, so the caller sees it at
                    // enumeration time.
                    throw;
                }

                yield return memento;
            }
        }
        /// <summary>
        /// T is a concrete memento class here, so the folder and file pattern are chosen by the
        /// interfaces it implements. If it implemented several, the last matching branch would win.
        /// </summary>
        static private IEnumerable<T> GetMementosFromFolder<T>(bool isDefault) where T : Memento.ISettingsMemento
        {
            string[] files = null;
            var type = typeof(T);
            if (type.GetInterfaces().Contains(typeof(IMaterialPMemento)) || type == typeof(IMaterialPMemento))
                files = Directory.GetFiles(Path.Combine(sAppDataFolder, sRootFolder, sManufacturerFolder,
                    sMaterialsFolder, sMaterialsPFolder, isDefault ? sDefaultsFolder : sUsersFolder), "*.material.json");

            if (type.GetInterfaces().Contains(typeof(IMaterialFMemento)) || type == typeof(IMaterialFMemento))
                files = Directory.GetFiles(Path.Combine(sAppDataFolder, sRootFolder, sManufacturerFolder,
                    sMaterialsFolder, sMaterialsFFolder, isDefault ? sDefaultsFolder : sUsersFolder), "*.filament.json");

            if (type.GetInterfaces().Contains(typeof(IPrinterMemento)) || type == typeof(IPrinterMemento))
                files = Directory.GetFiles(Path.Combine(sAppDataFolder, sRootFolder, sManufacturerFolder,
                    sPrintersFolder, isDefault ? sDefaultsFolder : sUsersFolder), "*.printer.json");

            if (type.GetInterfaces().Contains(typeof(IProfileMemento)) || type == typeof(IProfileMemento))
                files = Directory.GetFiles(Path.Combine(sAppDataFolder, sRootFolder, sManufacturerFolder,
                    sProfilesFolder, isDefault ? sDefaultsFolder : sUsersFolder), "*.profile.json");

            // No matching category or no files returns null rather than an empty list, which
            // GetUsers and GetDefaults pass on unchanged.
            if (files == null || !files.Any())
                return null;

            var mementos = new List<T>();

            foreach (var file in files)
            {
                using var r = File.OpenText(file);
                var serializer = new JsonSerializer();
                var memento =
                    (T)serializer.Deserialize(r, typeof(T));

                mementos.Add(memento);
                // Closed before the rewrite below, which reopens the same file for writing.
                r.Close();
                // Normalises each file to the single-line format; a file with several objects
                // would fail to parse in the read above, since the serializer reads only one
                // value.
                ExportMementosToFile(new List<ISettingsMemento> { (ISettingsMemento)memento }, file);
            }

            return mementos;
        }

        /// <summary>
        /// Public entry for writing any sequence of objects; the destination file is replaced, not
        /// appended to.
        /// </summary>
        public void ExportMementos<T>(IEnumerable<T> mementos, string path) where T : class
        {
            ExportMementosToFile(mementos, path);
        }

        /// <summary>
        /// Creates or truncates the file and writes one serialized object per line; an empty
        /// sequence leaves an empty file.
        /// </summary>
        static private void ExportMementosToFile<T>(IEnumerable<T> mementos, string path)
        {
            try
            {
                using var r = File.CreateText(path);
                foreach (var memento in mementos)
                {
                    var jsonConfig = JsonConvert.SerializeObject(memento);
                    r.WriteLine(jsonConfig);
                }
            }
            catch (Exception)
            {
                // Wraps every error in a generic message without the original exception.
                throw new Exception("Cannot export settings.");
            }
        }

        /// <summary>
        /// The path is computed the same way as for saving, so the file removed is the one
        /// SaveMemento would write for this memento.
        /// </summary>
        public void RemoveMemento(ISettingsMemento memento)
        {
            var path = GetPath(memento);
            DeleteExisted(path);
        }

        /// <summary>
        /// Does nothing when the file is absent, so removing an unsaved memento is not an error.
        /// </summary>
        private static void DeleteExisted(string path)
        {
            if (File.Exists(path))
                File.Delete(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Runs once before the first use of the class, so every path helper sees the segments
        /// filled in.
        /// </summary>
        static SettingsFileSerializer()
        {
            sAppDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            sRootFolder = RootFolder();
            sManufacturerFolder = ManufacturerFolder();
            sMaterialsFolder = MaterialsFolder();
            sSessionsFolder = SessionsFolder();
            sPrintersFolder = PrinterFolder();
            sProfilesFolder = ProfilesFolder();
            sMaterialsPFolder = MaterialsPFolder();
            sMaterialsFFolder = MaterialsFFolder();
            sDefaultsFolder = DefaultsFolder();
            sUsersFolder = UsersFolder();
        }
    }
}
