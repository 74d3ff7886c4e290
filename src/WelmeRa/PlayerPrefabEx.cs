/*
 * Hands out LeDataFile objects for three fixed files under Application.persistentDataPath and
 * deletes those files on request. Each object is created on first access and then kept in a static
 * field for the rest of the app's run.
 */
using LZPackAge;
using UnityEngine;
using System.Collections;
using System.IO;

namespace WelmeRa
{
    public static class PlayerPrefabEx
    {
        private static readonly Hashtable PlayerPrefsHashtable = new Hashtable();

        static readonly string FileName = Application.persistentDataPath + "/PlayerPrefs";

        static readonly string DataFileName = Application.persistentDataPath + "/MtData";

        static readonly string AccountFileName = Application.persistentDataPath + "/BindData";

        private static LeDataFile _prefabFile;

        public static LeDataFile PrefabFile
        {
            get { return _prefabFile ?? (_prefabFile = new LeDataFile(FileName)); }
        }

        private static LeDataFile _dataFile;
        public static LeDataFile ResDataFile
        {
            get { return _dataFile ?? (_dataFile = new LeDataFile(DataFileName)); }
        }

        private static LeDataFile _bindData;
        public static LeDataFile BindDataFile
        {
            get { return _bindData ?? (_bindData = new LeDataFile(AccountFileName)); }
        }

        /// <summary>
        /// Deletes all three files; the cached LeDataFile objects are kept and are not rebuilt.
        /// </summary>
        public static void CleanSavedData()
        {
            CleanPrefab();

            CleanResDataFile();

            CleanBindDataFile();
        }

        public static void CleanPrefab()
        {
            // The existence check means cleaning a file that is not there does nothing.
            if(File.Exists(FileName))
            {
                File.Delete(FileName);
            }
        }

        public static void CleanResDataFile()
        {
            if(File.Exists(DataFileName))
            {
                File.Delete(DataFileName);
            }
        }

        public static void CleanBindDataFile()
        {
            if (File.Exists(AccountFileName))
            {
                File.Delete(AccountFileName);
            }
            
        }
    }
}
