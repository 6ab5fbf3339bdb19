/*
 * Keeps game settings in two places: Unity PlayerPrefs, and an encrypted key-value file several
 * folders above the app's persistent data path. An in-memory dictionary mirrors that file. Init
 * must run first; it resolves the file path and loads the file into the dictionary through
 * ReadAll, BinToString and DecryptDES. Each Set call writes PlayerPrefs, then updates the
 * dictionary and rewrites the whole file through SaveAll, StringToBin and EncryptDES, while Get
 * calls prefer the dictionary and fall back to PlayerPrefs. Read and write failures end in
 * DoReadException, which deletes the file and empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class NFLDataMgr : Singleton<NFLDataMgr>
{

    #region
    /// <summary>
    /// Guards Init so the file is loaded only once; it is set even when loading failed.
    /// </summary>
    private bool m_IsInit;
    /// <summary>
    /// Mirror of the file's contents; values stay strings and are parsed on read by GetInt and
    /// GetFloat.
    /// </summary>
    private Dictionary<string, string> m_DataDic = new Dictionary<string, string>();
    /// <summary>
    /// Stays empty until Init finds the persistent data folder.
    /// </summary>
    private string m_DataFilePath = string.Empty;
    /// <summary>
    /// Used as the DES IV by both EncryptDES and DecryptDES, so the two must share it for the file
    /// to read back.
    /// </summary>
    private static byte[] Keys = {
              0x00,
              0x00,
              0x00,
              0x00,
              0x00,
              0x00,
              0x00,
              0x00};
    #endregion

    #region
    /// <summary>
    /// PlayerPrefs is written and saved before the file copy, so the PlayerPrefs value survives
    /// even if the later file write fails.
    /// </summary>
    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
        SetStringAndroid(key, value);
    }

    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        PlayerPrefs.Save();
        SetStringAndroid(key, value.ToString());
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        SetStringAndroid(key, value.ToString());
    }

    /// <summary>
    /// The dictionary wins over PlayerPrefs; only a key absent from the dictionary is looked up in
    /// PlayerPrefs, and a key in neither gives an empty string.
    /// </summary>
    public string GetString(string key)
    {
        string value = string.Empty;
        bool needGetFromPP = false;
        if (m_DataDic.ContainsKey(key))
        {
            value = m_DataDic[key];
        }
        else
        {
            needGetFromPP = true;
        }
        if (needGetFromPP && PlayerPrefs.HasKey(key))
        {
            // When the PlayerPrefs flag says the data was already saved to the file, finding
            // NFLAcount or NFLPassword only in PlayerPrefs is reported as an analytics event; the
            // PlayerPrefs value is still returned.
            if (PlayerPrefs.HasKey("IsSavedNFLDataToOutFile") && PlayerPrefs.GetInt("IsSavedNFLDataToOutFile") == 1)
            {
                if (key.Equals("NFLAcount") || key.Equals("NFLPassword"))
                {
                    GameAnalysticsHandler._ins.SetEventOther(GameAnalysticsHandler.OtherEnum.SaveNFLDataException);
                }
            }
            value = PlayerPrefs.GetString(key);
        }
        return value;
    }

    /// <summary>
    /// Unlike GetString, a dictionary value that does not parse also falls back: "12" gives 12,
    /// while "abc" gives the PlayerPrefs int, or 0 when PlayerPrefs lacks the key.
    /// </summary>
    public int GetInt(string key)
    {
        int value = 0;
        bool needGetFromPP = false;
        if (m_DataDic.ContainsKey(key))
        {
            bool res = int.TryParse(m_DataDic[key], out value);
            needGetFromPP = !res;
        }
        else
        {
            needGetFromPP = true;
        }
        if (needGetFromPP && PlayerPrefs.HasKey(key))
        {
            value = PlayerPrefs.GetInt(key);
        }

        return value;
    }

    /// <summary>
    /// Same lookup as GetInt with float parsing; a miss in both stores gives 0.
    /// </summary>
    public float GetFloat(string key)
    {
        float value = 0.0f;
        bool needGetFromPP = false;
        if (m_DataDic.ContainsKey(key))
        {
            bool res = float.TryParse(m_DataDic[key], out value);
            needGetFromPP = !res;
        }
        else
        {
            needGetFromPP = true;
        }
        if (needGetFromPP && PlayerPrefs.HasKey(key))
        {
            value = PlayerPrefs.GetFloat(key);
        }
        return value;
    }

    /// <summary>
    /// Removes the key from PlayerPrefs and from the dictionary, then rewrites the file.
    /// </summary>
    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
        PlayerPrefs.Save();
        DeleteKeyAndroid(key);
    }
    #endregion

    #region
    /// <summary>
    /// Checks only the dictionary, so a key present just in PlayerPrefs reports false here even
    /// though GetString can still return it.
    /// </summary>
    public bool HasKey(string key)
    {
        bool res = false;
        res = m_DataDic.ContainsKey(key);
        return res;
    }
    #endregion

    #region
    /// <summary>
    /// Call before any Get; until then the dictionary is empty and every read falls through to
    /// PlayerPrefs.
    /// </summary>
    public void Init()
    {
        if (!m_IsInit)
        {
            m_DataDic.Clear();
            try
            {
                DirectoryInfo dataPathDir = new DirectoryInfo(Application.persistentDataPath);
                if (dataPathDir.Exists)
                {
                    CreateDataFolder(dataPathDir);
                    // The file sits four levels above the persistent data path, in the same folder
                    // CreateDataFolder builds.
                    DirectoryInfo dataPathParentDir = dataPathDir.Parent.Parent.Parent.Parent;
                    m_DataFilePath = dataPathParentDir.FullName + "/NFLGame/data/" + "NFLBin.bin";
                    ReadAll();
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                Debug.LogError("Init出异常");
                DoReadException();
            }
            m_IsInit = true;
        }
    }
    #endregion

    #region
    private void DeleteKeyAndroid(string key)
    {
        m_DataDic.Remove(key);
        SaveAll();
    }
    /// <summary>
    /// Creates NFLGame and NFLGame/data under the same fourth ancestor Init uses, so the file write
    /// finds its folder.
    /// </summary>
    private void CreateDataFolder(DirectoryInfo persistentPathInfo)
    {

        DirectoryInfo dataPathParentDir = persistentPathInfo.Parent.Parent.Parent.Parent;
        string gameFolderPath = dataPathParentDir.FullName + "/NFLGame";
        if (!Directory.Exists(gameFolderPath))
        {
            Directory.CreateDirectory(gameFolderPath);
        }
        string dataFolderPath = dataPathParentDir.FullName + "/NFLGame/data";
        if (!Directory.Exists(dataFolderPath))
        {
            Directory.CreateDirectory(dataFolderPath);
        }

    }
    /// <summary>
    /// Serializes the dictionary as key:value pairs, each ending with a comma. Values are
    /// percent-escaped so a ':' or ',' inside them cannot split a pair, while keys are written as
    /// they are. For key a with value "1,2" the text is a:1%2C2, before encryption.
    /// </summary>
    private void SaveAll()
    {
        try
        {
            DirectoryInfo dataPathDir = new DirectoryInfo(Application.persistentDataPath);
            if (dataPathDir.Exists)
            {
                CreateDataFolder(dataPathDir);
                string toBinString = string.Empty;
                foreach (KeyValuePair<string, string> pair in m_DataDic)
                {
                    toBinString += pair.Key + ":" + Uri.EscapeDataString(pair.Value) + ",";
                }
                // The old file is deleted, then the whole dictionary is written again.
                if (File.Exists(m_DataFilePath))
                {
                    File.Delete(m_DataFilePath);
                }
                StringToBin(toBinString);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            Debug.LogError("SaveAll出异常");
            DoReadException();
        }
    }
    /// <summary>
    /// A repeated key in the file makes Add throw, which lands in the catch and discards everything
    /// loaded.
    /// </summary>
    private void ReadAll()
    {
        m_DataDic.Clear();
        try
        {
            if (File.Exists(m_DataFilePath))
            {
                string binString = BinToString();
                // Text lacking either separator is treated as corrupt. This includes the empty
                // text SaveAll writes for an empty dictionary, so an emptied store loses its file
                // on the next load.
                if (!(binString.Contains(":") && binString.Contains(",")))
                {
                    DoReadException();
                }
                else
                {
                    string[] pairs = binString.Split(',');
                    for (int i = 0; i < pairs.Length; ++i)
                    {
                        if (!string.IsNullOrEmpty(pairs[i]))
                        {
                            if (pairs[i].Contains(":"))
                            {
                                string[] keyvalue = pairs[i].Split(':');
                                // A pair with a second ':' splits into three parts and is
                                // rejected; escaping in SaveAll keeps ':' out of values.
                                if (keyvalue.Length == 2)
                                {
                                    m_DataDic.Add(keyvalue[0], Uri.UnescapeDataString(keyvalue[1]));
                                }
                                else
                                {
                                    DoReadException();
                                }
                            }
                            else
                            {
                                DoReadException();
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            Debug.LogError("ReadAll出异常");
            DoReadException();
        }
    }
    /// <summary>
    /// The shared recovery path: with the file deleted and the dictionary cleared, PlayerPrefs
    /// becomes the only source for later Gets.
    /// </summary>
    private void DoReadException()
    {
        try
        {
            if (File.Exists(m_DataFilePath))
            {
                File.Delete(m_DataFilePath);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            Debug.LogError("DoReadException出异常");
        }
        m_DataDic.Clear();
    }
    /// <summary>
    /// An unchanged value returns early so the file is not rewritten.
    /// </summary>
    public void SetStringAndroid(string key, string value)
    {
        if (m_DataDic.ContainsKey(key))
        {
            if (m_DataDic[key].Equals(value))
            {
                return;
            }
            else
            {
                m_DataDic[key] = value;
            }
        }
        else
        {
            m_DataDic.Add(key, value);
        }
        SaveAll();
    }
    /// <summary>
    /// If EncryptDES fails it returns the plain text, which is written as is. DecryptDES then fails
    /// at the Base64 step and hands that text back unchanged for ReadAll to parse.
    /// </summary>
    private void StringToBin(string sourceStr)
    {
        string encryptString = EncryptDES(sourceStr, GameSetting.ins.NflDataPw);
        File.WriteAllText(m_DataFilePath, encryptString, System.Text.Encoding.UTF8);
    }
    private string BinToString()
    {
        string encryptString = File.ReadAllText(m_DataFilePath, System.Text.Encoding.UTF8);
        string decryptString = DecryptDES(encryptString, GameSetting.ins.NflDataPw);
        return decryptString;
    }

    /// <summary>
    /// DES加密字符串
    /// </summary>
    /// <param name="encryptString">待加密的字符串</param>
    /// <param name="encryptKey">加密密钥,要求为8位</param>
    /// <returns>加密成功返回加密后的字符串，失败返回源串</returns>
    public static string EncryptDES(string encryptString, string encryptKey)
    {
        try
        {
            // Only the first 8 characters of the key are used; a shorter key makes Substring
            // throw, and the catch then returns the input.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block; without it the output would miss its
            // final bytes.
            cStream.FlushFinalBlock();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            Debug.LogError("Data加密出异常");
            return encryptString;
        }
    }

    /// <summary>
    /// DES解密字符串
    /// </summary>
    /// <param name="decryptString">待解密的字符串</param>
    /// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param>
    /// <returns>解密成功返回解密后的字符串，失败返源串</returns>
    public static string DecryptDES(string decryptString, string decryptKey)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
            byte[] rgbIV = Keys;
            // Input must be Base64 as produced by EncryptDES; anything else throws here, and the
            // input is returned.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            Debug.LogError("Data解密出异常");
            return decryptString;
        }
    }
    #endregion
}
