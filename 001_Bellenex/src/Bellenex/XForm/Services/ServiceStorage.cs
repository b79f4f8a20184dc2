/*
 * Stores string data as files named key plus .json in a Bellenex folder under local application
 * data; the typed overloads go through HelperJson. ClearData removes the whole folder, so every
 * key is lost at once.
 */
using System;
using System.IO;
using Bellenex.Core.Services;
using Bellenex.XForm.Helpers;

namespace Bellenex.XForm.Services
{
    /// <summary>
    /// Keeps each key as a JSON file in the application's data folder.
    /// </summary>
    public class ServiceStorage : IServiceStorage
    {
        /// <summary>
        /// SpecialFolderOption.Create only makes the base folder; SaveData creates the Bellenex
        /// subfolder itself.
        /// </summary>
        private static string Folder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Bellenex");

        /// <summary>
        /// The key becomes part of a file name, so it must be valid as one.
        /// </summary>
        private static string FileOf(string key) => Path.Combine(Folder, key + ".json");

        public void SaveData(string key, string data)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FileOf(key), data);
        }

        public void SaveData<T>(string key, T data)
        {
            SaveData(key, HelperJson.Serialize(data));
        }

        public string LoadData(string key)
        {
            return Exist(key) ? File.ReadAllText(FileOf(key)) : null;
        }

        /// <summary>
        /// A key never saved gives default(T).
        /// </summary>
        public T LoadData<T>(string key)
        {
            // A file that exists but is empty also gives default(T), through HelperJson.
            return Exist(key) ? HelperJson.Deserialize<T>(LoadData(key)) : default(T);
        }

        public bool Exist(string key)
        {
            return File.Exists(FileOf(key));
        }

        public void ClearData()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }
}
