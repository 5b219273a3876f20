/*
 * Keeps the single in-memory LocalSetting and its XML copy on disk. A static constructor fixes
 * ConfigPath once from the per-platform data folder. Instance lazily creates a default
 * LocalSetting, which LoadConfig can replace with the first record read from ConfigPath. Init and
 * InitConfig delete the file and write the current Instance back. LoadConfig falls back to
 * InitConfig whenever the file is missing, empty or unreadable, so afterwards the file always
 * holds whatever Instance holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security.Cryptography;
using Debug = UnityEngine.Debug;

//系统自带配置
public class SystemConfig
{
    public const string PLATFORM_SSJJ = "4399";
    private static LocalSetting m_instance = null;
    public static readonly string AttackVerifyXMlPath =  Application.dataPath + "/Resources/Data/XML/AttackVerifyData.xml";//AttackVerify配置
    public static readonly string ConfigPath;

    #region 路径
    /// <summary>
    /// Runs once, before SystemConfig is first used, so ConfigPath stays fixed for the whole
    /// session.
    /// </summary>
    static SystemConfig()
    {
        ConfigPath = PlatFormPersistentDataPath + "/config.xml";
    }
    #endregion

    #region 常量
    public static LocalSetting Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LocalSetting();
            }
            return m_instance;
        }
        set
        {
            m_instance = value;
        }
    }
    #endregion

    public static void Init()
    {
        InitConfig();
    }

    #region 数据存取
    public static void InitConfig()
    {
        // Deleting first means settings saved earlier are replaced, not merged, by the current
        // Instance, which is a fresh default if nothing was loaded.
        if (File.Exists(ConfigPath))
        {
            File.Delete(ConfigPath);
        }
        SaveConfig();
    }

    public static void SaveConfig()
    {
        List<LocalSetting> list = new List<LocalSetting>();
        // SaveXMLList takes a list, so the one setting object is wrapped as a single record.
        list.Add(Instance);
        XMLUtil.SaveXMLList<LocalSetting>(ConfigPath, list, "record");
    }

    public static void LoadConfig()
    {
        try
        {
            var aConfigMap = XMLUtil.LoadXML<LocalSetting>(ConfigPath, true);
            if (aConfigMap != null && aConfigMap.Count > 0)
            {
                // Only the first record is used; any extra records in the file are ignored.
                Instance = aConfigMap[0];
            }
            else
            {
                InitConfig();
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
            InitConfig();
        }
    }
    #endregion

    #region 本地化路径

    public static string PCPath
    {
        get
        {
            // Strips "Assets" from the data folder, so "C:/Game/Assets" becomes "C:/Game/".
            return Application.dataPath.Replace("Assets", string.Empty);
        }
    }

    public static string AndroidPath
    {
        get
        {
            return Application.persistentDataPath + "/GameRes";
        }
    }

    public static string IOSPath
    {
        get
        {
            return Application.persistentDataPath + "/GameRes";
        }
    }

    public static string ResOutterPath
    {
        get
        {
            return PlatFormPersistentDataPath;
        }
    }

    public static string PlatFormPersistentDataPath
    {
        get
        {
           
            string path = string.Empty;
            if (Application.platform == RuntimePlatform.Android)
            {
                path = AndroidPath;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                path = IOSPath;
            }
            else if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                path = PCPath;
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = PCPath;
            }
            else if (Application.platform == RuntimePlatform.OSXEditor)
            {
                path = PCPath;
            }
            else
            {
                // Any platform not listed, such as macOS or Linux players, gets an empty folder.
                path = string.Empty;//not found platform!

            }
            return path;
        }
    }
    #endregion
}
