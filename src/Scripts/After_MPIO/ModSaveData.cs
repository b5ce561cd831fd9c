/*
 * Keeps two key/value string stores, one for custom machines and one for custom weapons, each held
 * in memory and written as JSON to its own file under the application data folder, plus a matching
 * pair of debug stores used whenever _isDebugCD is true. Each store is built lazily by a private
 * property on first access, and building it loads its file at once; Set calls then change only
 * memory until SaveCustomMachine or SaveCustomWeapon writes the file. WipeCustomDatabases drops
 * all four cached stores so the next access reloads from disk, and raising _forceDatabaseReload
 * makes the next Get do that wipe. Dictionaries go to disk as parallel key and value lists,
 * because JsonUtility does not serialize Dictionary. The last region copies the mod grade and
 * money into SaveData and reads the grade back.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// セーブ形式ひとまとめ。
/// 基本性能はSaveDataの拡張。
/// </summary>
public class ModSaveData
{
    /// <summary>
    /// All other members of ModSaveData are static, and the private constructor keeps it from being
    /// instantiated.
    /// </summary>
    private ModSaveData() { }

    /// <summary>
    /// パス指定可能なセーブ形式（膨大なデータ用）。
    /// </summary>
    [Serializable]
    class SaveDataBase
    {
        /// <summary>
        /// The path and file name are joined by plain concatenation, so path must end with a
        /// separator, as every path given here does.
        /// </summary>
        private string path;
        private string fileName;
        Dictionary<string, string> CustomDataDictionary;

        /// <summary>
        /// The dictionary is created before Load runs, so Load always finds it non-null; a missing
        /// file leaves the store empty.
        /// </summary>
        public SaveDataBase(string _path, string _fileName)
        {
            this.path = _path;
            this.fileName = _fileName;
            CustomDataDictionary = new Dictionary<string, string>();
            Load();
        }

        /// <summary>
        /// Changing Path or FileName does not reload; it only affects the next Save or Load.
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }


        /// <summary>
        /// ストリング値をセットする（キーがなければ自動生成）。
        /// </summary>
        /// <param key="">キー</param>
        /// <param value="">値</param>
        public void SetString(string key, string value)
        {
            // An existing key is overwritten; a null or empty key throws ArgumentException before
            // the dictionary is touched.
            keyCheck(key);
            CustomDataDictionary[key] = value;
        }

        /// <summary>
        /// ストリング値を取得する。
        /// </summary>
        /// <param key="">キー</param>
        /// <param _default="">キーが存在しなかったときに返す値</param>
        /// <returns>キーに紐づく値</returns>
        public string GetString(string key, string _default)
        {
            keyCheck(key);

            // Only a missing key returns _default; a key stored with a null value returns null.
            if (CustomDataDictionary.ContainsKey(key) == false)
            {
                return _default;
            }
            else
            {
                return CustomDataDictionary[key];
            }
        }

        public void Save()
        {
            // The false argument replaces the whole file each time, so the file holds exactly the
            // current dictionary.
            using (StreamWriter sw = new StreamWriter(path + fileName, false, Encoding.GetEncoding("utf-8")))
            {
                Serialization<string, string> serialization2 = new Serialization<string, string>(CustomDataDictionary);//Dictionaryをシリアライズ可能な型にする
                // Copies the dictionary into the public keys and values lists, which are the only
                // fields JsonUtility writes; the target dictionary itself is not written.
                serialization2.OnBeforeSerialize();//Serializeするための処理
                string json = JsonUtility.ToJson(serialization2);//JSONにする
                // Debug stores are always written as plain JSON. Files written with
                // _saveEncryption on must later be read with _loadEncryption on, or the read step
                // gets the wrong text.
                if (ModSaveData._saveEncryption == true && ModSaveData._isDebugCD == false) json = Crypt.Encrypt(json);
                sw.WriteLine(json);//書き込む
            }
        }

        public void Load()
        {
            if (File.Exists(path + fileName))
            {
                using (StreamReader sr = new StreamReader(path + fileName, Encoding.GetEncoding("utf-8")))
                {
                    if (CustomDataDictionary != null)
                    {
                        string json = sr.ReadToEnd();//JSON文字列を取得
                        string stringCrypt = json;
                        if (ModSaveData._loadEncryption == true && ModSaveData._isDebugCD == false) stringCrypt = Crypt.Decrypt(json);
                        // Example: a file holding {"keys":["a","b"],"values":["1","2"]} becomes a
                        // dictionary with a→1 and b→2 after OnAfterDeserialize.
                        Serialization<string, string> serialization = JsonUtility.FromJson<Serialization<string, string>>(stringCrypt);//JSONからSerializationを作る
                        serialization.OnAfterDeserialize();//Deserializeのための処理
                        CustomDataDictionary = serialization.ToDictionary();//Dictionaryに読み込む
                    }
                }
            }
            else
            {
                // A missing file resets the store to empty, dropping any entries it held in
                // memory.
                CustomDataDictionary = new Dictionary<string, string>();

            }
        }

        /// <summary>
        /// キーチェック
        /// </summary>
        /// <param name="_key"></param>
        private void keyCheck(string _key)
        {
            if (string.IsNullOrEmpty(_key))
            {
                throw (new ArgumentException("invalid key!!"));
            }
        }

    }

    /// <summary>
    /// カスタムマシンデータベース保存用。
    /// </summary>
    public static string _customWeaponPath = Application.dataPath + "/CustomData/Weapons/CustomWeapon/";
    public static string _customMachinePath = Application.dataPath + "/CustomData/Machines/CustomMachine/";
    public static bool _loadEncryption = true;
    public static bool _saveEncryption = true;
    public static int _customDataSlot = 301;
    public static bool _isCustomData = false;
    /// <summary>
    /// When true, every public Set, Get and Save goes to the debug stores, and SaveDataBase skips
    /// the encrypt and decrypt steps.
    /// </summary>
    public static bool _isDebugCD = false;
    private static SaveDataBase saveCustomMachineDatabase;
    private static SaveDataBase saveCustomWeaponDatabase;

    /// <summary>
    /// 保存用ストリング値をきめる。
    /// </summary>
    /// <param key="">キー</param>
    /// <param value="">値</param>
    public static void SetStringCustomMachine(string key, string value)
    {
        // Only the in-memory store changes here; nothing reaches disk until SaveCustomMachine.
        if (_isDebugCD == true)
        {
            SaveDebugMachineDatabase.SetString(key, value);
        }
        else
        {
            SaveCustomMachineDatabase.SetString(key, value);
        }
    }

    /// <summary>
    /// 保存用ストリング値をきめる。
    /// </summary>
    /// <param key="">キー</param>
    /// <param value="">値</param>
    public static void SetStringCustomWeapon(string key, string value)
    {
        if (_isDebugCD == true)
        {
            SaveDebugWeaponDatabase.SetString(key, value);
        }
        else
        {
            SaveCustomWeaponDatabase.SetString(key, value);
        }
    }

    /// <summary>
    /// ストリング値を取得する（解析用）
    /// </summary>
    /// <param key="">キー</param>
    /// <param _default="">キーが存在しなかったときに返す値</param>
    /// <returns>キーに紐づく値</returns>
    public static string GetStringCustomMachine(string key, string _default = "")
    {
        // Only the Get methods check the reload flag. Any value Set but not yet saved is lost when
        // this wipe runs, so save before raising _forceDatabaseReload.
        if (_forceDatabaseReload == true) { WipeCustomDatabases(); _forceDatabaseReload = false; }
        if (_isDebugCD == true)
        {
            return SaveDebugMachineDatabase.GetString(key, _default);
        }
        else
        {
            return SaveCustomMachineDatabase.GetString(key, _default);
        }
    }

    /// <summary>
    /// ストリング値を取得する（解析用）
    /// </summary>
    /// <param key="">キー</param>
    /// <param _default="">キーが存在しなかったときに返す値</param>
    /// <returns>キーに紐づく値</returns>
    public static string GetStringCustomWeapon(string key, string _default = "")
    {
        if (_forceDatabaseReload == true) { WipeCustomDatabases(); _forceDatabaseReload = false; }
        if (_isDebugCD == true)
        {
            return SaveDebugWeaponDatabase.GetString(key, _default);
        }
        else
        {
            return SaveCustomWeaponDatabase.GetString(key, _default);
        }
    }

    /// <summary>
    /// カスタムマシンパーツデータベースを保存する。
    /// </summary>
    public static void SaveCustomMachine()
    {
        // The folder must exist before StreamWriter opens the file inside it. The debug folder is
        // created only when ModEngine._usingDebug is set.
        CheckCustomMachineDir();
        if (_isDebugCD == true)
        {
            SaveDebugMachineDatabase.Save();
        }
        else
        {
            SaveCustomMachineDatabase.Save();
        }
    }

    /// <summary>
    /// プロパティ経由で取得
    /// </summary>
    private static SaveDataBase SaveCustomMachineDatabase
    {
        get
        {
            // Created on first use, which also loads CustomMachine.json from _customMachinePath.
            if (saveCustomMachineDatabase == null)
            {
                var dir = _customMachinePath;
                var fl = "CustomMachine.json";
                saveCustomMachineDatabase = new SaveDataBase(dir, fl);
            }
            return saveCustomMachineDatabase;
        }
    }

    /// <summary>
    /// プロパティ経由で取得
    /// </summary>
    private static SaveDataBase SaveCustomWeaponDatabase
    {
        get
        {
            if (saveCustomWeaponDatabase == null)
            {
                // Created on first use, which also loads CustomWeapon.json from _customWeaponPath.
                var dir = _customWeaponPath;
                var fl = "CustomWeapon.json";
                saveCustomWeaponDatabase = new SaveDataBase(dir, fl);
            }
            return saveCustomWeaponDatabase;
        }
    }

    /// <summary>
    /// カスタムウェポンパーツデータベースを保存する。
    /// </summary>
    public static void SaveCustomWeapon()
    {
        CheckCustomWeaponDir();
        if (_isDebugCD == true)
        {
            SaveDebugWeaponDatabase.Save();
        }
        else
        {
            SaveCustomWeaponDatabase.Save();
        }
    }

    /// <summary>
    /// CustomMachineデータベースディレクトリを作成する。
    /// </summary>
    public static void CheckCustomMachineDir()
    {
        if (!Directory.Exists(_customMachinePath)) Directory.CreateDirectory(_customMachinePath);
        if (ModEngine._usingDebug && !Directory.Exists(_debugMachinePath)) Directory.CreateDirectory(_debugMachinePath);
    }

    /// <summary>
    /// CustomWeaponデータベースディレクトリを作成する。
    /// </summary>
    public static void CheckCustomWeaponDir()
    {
        if (!Directory.Exists(_customWeaponPath)) Directory.CreateDirectory(_customWeaponPath);
        if (ModEngine._usingDebug && !Directory.Exists(_debugWeaponPath)) Directory.CreateDirectory(_debugWeaponPath);
    }

    /// <summary>
    /// Debug
    /// </summary>
    public static string _debugWeaponPath = Application.dataPath + "/CustomData/Weapons/CustomWeaponDebug/";
    public static string _debugMachinePath = Application.dataPath + "/CustomData/Machines/CustomMachineDebug/";
    public static bool _forceDatabaseReload = false;

    private static SaveDataBase saveDebugMachineDatabase;
    private static SaveDataBase saveDebugWeaponDatabase;



    private static SaveDataBase SaveDebugMachineDatabase
    {
        get
        {
            if (saveDebugMachineDatabase == null)
            {
                var dir = _debugMachinePath;
                var fl = "DebugMachine.json";
                saveDebugMachineDatabase = new SaveDataBase(dir, fl);
                // Creating this store loads the debug machine file again, so a pending reload
                // request is cleared here. The other three getters leave the flag as it is.
                _forceDatabaseReload = false;
            }
            return saveDebugMachineDatabase;
        }
    }

    private static SaveDataBase SaveDebugWeaponDatabase
    {
        get
        {
            if (saveDebugWeaponDatabase == null)
            {
                var dir = _debugWeaponPath;
                var fl = "DebugWeapon.json";
                saveDebugWeaponDatabase = new SaveDataBase(dir, fl);
            }
            return saveDebugWeaponDatabase;
        }
    }

    /// <summary>
    /// Only drops the references and does not save first. Each property then builds a fresh store
    /// from its file on next access.
    /// </summary>
    public static void WipeCustomDatabases()
    {
        saveCustomMachineDatabase = null;
        saveCustomWeaponDatabase = null;

        saveDebugMachineDatabase = null;
        saveDebugWeaponDatabase = null;
    }



    #region JSON_HANDLER
    //分けるの面倒だからListで保存しちゃう。key,valueのセットに1系列保存できるよ。

    #region ====-----Serializationクラス-----====

    [Serializable]
    private class Serialization<T>
    {
        /// <summary>
        /// Wraps a list in an object field, because JsonUtility writes an object at the top level
        /// and not a bare list.
        /// </summary>
        public List<T> target;

        public Serialization() { }

        public Serialization(List<T> target) { this.target = target; }

        public List<T> ToList() { return target; }
    }

    [Serializable]
    private class Serialization<TKey, TValue>
    {

        /// <summary>
        /// Editing KEYs and VALUEs for the custom data
        /// </summary>
        public List<TKey> keys;
        /// <summary>
        /// Public so that JsonUtility writes them; the private target field is not written.
        /// </summary>
        public List<TValue> values;

        Dictionary<TKey, TValue> target;

        public Serialization() { }

        public Serialization(Dictionary<TKey, TValue> target)
        {
            this.target = target;
        }

        public Dictionary<TKey, TValue> ToDictionary()
        {
            return target;
        }

        /// <summary>
        /// 保存前処理
        /// </summary>
        public void OnBeforeSerialize()
        {
            keys = new List<TKey>(target.Keys);
            values = new List<TValue>(target.Values);
        }

        public void OnAfterDeserialize()
        {
            // Pairs entries only up to the shorter list. For example, 3 keys and 2 values give 2
            // entries. A repeated key makes Add throw ArgumentException.
            var count = Math.Min(keys.Count, values.Count);
            target = new Dictionary<TKey, TValue>(count);
            Enumerable.Range(0, count).ToList().ForEach(i => target.Add(keys[i], values[i]));
        }
    }

    #endregion
    #endregion
    #region Mod SaveData
    public static void SaveExtraGrades()
    {
        // Nothing is written unless saving is on; the current money is stored as well, under
        // pMoney.
        if (config._isGameSaving == true)
        {
            SaveData.SetInt("pModGrade", ModPlayerParameter._modGrade);
            SaveData.SetInt("pMoney", playerParameter._currentMoney);
        }
    }
    public static void LoadExtraGrades()
    {
        // A save with no pModGrade key starts from 0. The grade is then raised to
        // playerParameter._currentGrade if that is higher; for example, a saved 5 with a current
        // grade of 8 gives 8.
        if (SaveData.ContainsKey("pModGrade"))
        {
            ModPlayerParameter._modGrade = SaveData.GetInt("pModGrade", 0);
        }
        else ModPlayerParameter._modGrade = 0;
        if (playerParameter._currentGrade > ModPlayerParameter._modGrade)
        {
            ModPlayerParameter._modGrade = playerParameter._currentGrade;
        }
    }
    #endregion

}
