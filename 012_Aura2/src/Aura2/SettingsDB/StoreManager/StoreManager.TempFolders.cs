/*
 * Manages a scratch folder for project files under the user's Personal folder. CopyFileToTemp
 * first calls ClearTempProjectsFolder, then copies the file in under a new GUID name.
 * ClearTempProjectsFolder creates the folder if it is missing. If the folder exists, it grants the
 * current Windows user write and delete rights and deletes every file in it.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace Aura2.SettingsDB.StoreManager
{
    public partial class StoreManager
    {
        public string CopyFileToTemp(string path)
        {
            // The file name is a bare GUID in "D" format with no extension, so each copy gets a
            // fresh name.
            var path2 = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    GetTempFolder(),
                    ProjectsFolder(),
                    TempProjectsFolder(),
                    Guid.NewGuid().ToString("D")
                );
            // Clearing runs before the copy so the new file is not removed with the old ones.
            ClearTempProjectsFolder();
            File.Copy(path, path2, true);
            return path2;
        }

        public void ClearTempProjectsFolder()
        {
            var tempFolder = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    GetTempFolder(),
                    ProjectsFolder(),
                    TempProjectsFolder()
                );
            try
            {
                if (Directory.Exists(tempFolder))
                {
                    var directoryInfo = new DirectoryInfo(tempFolder);
                    // The file list is taken before the permission change and is the only set of
                    // files deleted.
                    FileInfo[] files = directoryInfo.GetFiles();
                    CreateTempProjectsFolderAndSetupPermissions(tempFolder);
                    for (int i = 0; i < files.Length; i++)
                    {
                        var fileInfo = files[i];
                        // Only IOException is swallowed, so one locked file does not stop the
                        // rest. Other exceptions go to the outer catch.
                        try
                        {
                            if (fileInfo.IsReadOnly)
                            {
                                fileInfo.IsReadOnly = false;
                            }
                            fileInfo.Delete();
                        }
                        catch (IOException)
                        {
                        }
                    }
                    return;
                }

                Directory.CreateDirectory(tempFolder);
            }
            catch (Exception e)
            {
                var dirTest = new DirectoryInfo(tempFolder);
                if (dirTest.GetFiles().Length > 20)
                {
                    throw new Exception($"Unable to get full access to the directory {tempFolder}");
                }
                var error = new StringBuilder();
                error.Append("Unable to clear temporary project's directory: ");
                error.AppendLine(e.Message);
                error.AppendLine(e.StackTrace);
                throw new Exception(error.ToString());
            }
        }

        private static void CreateTempProjectsFolderAndSetupPermissions(string directory)
        {
            var dir = new DirectoryInfo(directory);
            DirectorySecurity finderDirectorySecurity = dir.GetAccessControl();

            using (var identity = WindowsIdentity.GetCurrent().AccessToken)
            {
                // ContainerInherit and ObjectInherit make the allow rule apply to subfolders and
                // files as well as the folder itself.
                finderDirectorySecurity.AddAccessRule(new FileSystemAccessRule(
                    WindowsIdentity.GetCurrent().Name,
                    FileSystemRights.Write | FileSystemRights.Delete,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                dir.SetAccessControl(finderDirectorySecurity);
            }
        }
    }
}
