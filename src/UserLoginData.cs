/*
 * Holds the locally saved login account and persists it as a Base64 string under one key in
 * WelmeRa.PlayerPrefabEx.BindDataFile. The account is a name, a pgid, a bind flag, whether the
 * platform account is in use, and a list of bound platform ids. LoadAccountData reads either the
 * version 1 layout or the current version 2 layout, while SaveAccountData writes version 2 and
 * only when a valid pgid is present. SetUserData and HasSavedData share one pgid check, which
 * treats 0 and -1 as no account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class UserLoginData
{
    private const int DataVersion = 2;
    private const string DataFileKeyName = "AccountDataFile";

    public string AccountName;
    /// <summary>
    /// 1: 绑定到平台账户
    /// </summary>
    byte _bind = 0;
    /// <summary>
    /// -1 means no account; IsValidPgid treats 0 the same way.
    /// </summary>
    public long Pgid = -1;
    //当前是否使用平台账户
    bool _isUsingEvlevexAccount = false;

    public List<int> BindedPlatforms = new List<int>();

    /// <summary>
    /// 是否绑定到平台账户
    /// </summary>
    public bool BindToBraleriaAccount
    {
        get
        {
            return _bind == 1;
        }
        set
        {
            _bind = value ? (byte)1 : (byte)0;
        }
    }
    
    /// <summary>
    /// 当前是否使用平台账户
    /// </summary>
    public bool IsUsingEvlevexAccount
    {
        // Also requires PlatformManager.CanUseEvlevexAccount, so SaveAccountData stores false
        // whenever that is off, even if the field is true.
        get
        {
            return _isUsingEvlevexAccount && PlatformManager.CanUseEvlevexAccount;
        }
        set
        {
            Debug.Log("Set UsingEvlevexAccount to:" + value);
            _isUsingEvlevexAccount = value;
        }
    }

    public bool HasSavedData
    {
        get
        {
            return IsValidPgid(Pgid);
        }
    }

    #region  Record
    static bool IsValidPgid(long pgid)
    {
        // Other negative values, such as -5, count as valid here.
        return pgid != -1 && pgid != 0;
    }

    public void LoadAccountData()
    {
        var accountData = WelmeRa.PlayerPrefabEx.BindDataFile.GetString(DataFileKeyName);
        if (string.IsNullOrEmpty(accountData))
        {
            // With no saved data, editor and desktop players default to using the platform
            // account; other platforms keep false.
            if (Application.platform == RuntimePlatform.OSXEditor
                || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.OSXPlayer
                || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                IsUsingEvlevexAccount = true;
            }
            return;
        }
        MemoryStream stream = new MemoryStream(Convert.FromBase64String(accountData));

        short version = RecordHelper.ReadShort(stream);
        // An unknown version matches no case and leaves every field at its previous value.
        switch (version)
        {
            //老版版本
            case 1:
                // Version 1 data ends after the bind byte, so the bound platform list stays empty
                // and the platform account is taken as in use.
                AccountName = RecordHelper.ReadString(stream);
                Pgid = RecordHelper.ReadLong(stream);
                _bind = RecordHelper.ReadByte(stream);
                //兼容老版本
                BindedPlatforms.Clear();
                IsUsingEvlevexAccount = true;
                break;
            case DataVersion:
                AccountName = RecordHelper.ReadString(stream);
                Pgid = RecordHelper.ReadLong(stream);
                _bind = RecordHelper.ReadByte(stream);
                IsUsingEvlevexAccount = RecordHelper.ReadBool(stream);
                BindedPlatforms.Clear();
                var count = RecordHelper.ReadShort(stream);
                if (count > 0)
                {
                    // The loop only counts the reads; ids are appended in the order they were
                    // stored.
                    for (int i = count - 1; i >= 0; i--)
                        BindedPlatforms.Add(RecordHelper.ReadShort(stream));
                }
                break;
        }
    }

    public void SetUserData(string name, long pgid, bool bind)
    {
        if (!IsValidPgid(pgid))
            return;
        Debug.Log("SetUserData:" + name + ",pgid:" + pgid + ",bind:" + bind);
        AccountName = name;
        Pgid = pgid;
        BindToBraleriaAccount = bind;
    }

    /// <summary>
    /// Stores the array reversed, so {3, 7} becomes [7, 3], and SaveAccountData writes that
    /// reversed order.
    /// </summary>
    public void SetBindedPlatforms(int[] platforms)
    {
        BindedPlatforms.Clear();
        for (int i = platforms.Length - 1; i >= 0; i--)
            BindedPlatforms.Add(platforms[i]);
    }

    public void SaveAccountData()
    {
        if (!HasSavedData)
            return;
        MemoryStream stream = new MemoryStream();
        //1 先存储版本
        RecordHelper.WriteShort(stream, DataVersion);
        //2 存储账户名
        RecordHelper.WriteString(stream, AccountName);
        RecordHelper.WriteLong(stream, Pgid);
        RecordHelper.WriteByte(stream, _bind);
        RecordHelper.WriteBool(stream, IsUsingEvlevexAccount);
        var count = BindedPlatforms.Count;
        // The count and each id are cast to short, so an id above 32767, such as 40000, is written
        // as -25536 and reads back changed.
        RecordHelper.WriteShort(stream, (short)count);
        if (count > 0)
        {
            foreach (var platform in BindedPlatforms)
            {
                RecordHelper.WriteShort(stream, (short)platform);
            }
        }

        WelmeRa.PlayerPrefabEx.BindDataFile.SetString(DataFileKeyName, Convert.ToBase64String(stream.ToArray()));
        // Flush follows SetString so the new string is persisted.
        WelmeRa.PlayerPrefabEx.BindDataFile.Flush();
    }
    #endregion

    public bool HasPlatformBinded(PlatformManager.PlatformTypeDefine type)
    {
        for (int i = 0; i < BindedPlatforms.Count; i++)
        {
            if (BindedPlatforms[i] == (int)type)
                return true;
        }
        return false;
    }
}
