/*
 * Holds audio and popup settings. The music and sfx setters also pass the change to AudioManager,
 * and the setters save the record through RMS. The stream layout for version 3 is music, sfx, the
 * never-show flag, the popup date's ticks and then the rune flag, read back in that order.
 */
using System;
using System.IO;


class SettingData : IRecordData
{
    private bool _neverShowPopup = false;
    private bool _musicOn = true;
    private bool _sfxOn = true;
    /// <summary>
    /// Starts at now, so until a saved value is read, NeedPopup is false for the rest of today.
    /// </summary>
    private DateTime _dateTimeForPopupRate = DateTime.Now;
    private bool _showRune = true;

    public bool MusicOn
    {
        get
        {
            return _musicOn;
        }
        set
        {
            _musicOn = value;
            AudioManager.Instance.SetMusicOn(value);
            AudioManager.Instance.SetEnvmOn(value);
            SaveRecord();
        }
    }

    public bool SfxOn
    {
        get
        {
            return _sfxOn;
        }
        set
        {
            _sfxOn = value;
            AudioManager.Instance.SetSfxOn(value);
            SaveRecord();
        }
    }

    public bool NeedPopup
    {
        get
        {
            // True only when the popup was not turned off for good, no event is running and the
            // stored date is not today; a value stored yesterday at 23:59 allows the popup again
            // after midnight.
            return !_neverShowPopup&&(!EventManage.Instance.GetEventRun)  &&(_dateTimeForPopupRate.Date!= DateTime.Now.Date);
        }
        set
        {
            // Only false has an effect: it stores now, which hides the popup until the date
            // changes. Setting true does nothing.
            if (!value)
            {
                _dateTimeForPopupRate = DateTime.Now;
                SaveRecord();
            }
        }
    }

    public bool NeverShowPopupRate
    {
        get
        {
            return _neverShowPopup;
        }
        set
        {
            _neverShowPopup = value;
            SaveRecord();
        }
    }

    public bool ShowRune
    {
        get
        {
            return _showRune;
        }
        set
        {
            _showRune = value;
            SaveRecord();
        }
    }

    public void OnNeverShowPopupRateCallBack(string param)
    {
		// The string parameter is ignored; setting through the property also saves the change.
		NeverShowPopupRate = true;
    }

    #region IRecordData
    public RecordDataType GetRecordDataType()
    {
        return RecordDataType.Setting;
    }

    public short GetRecordVersion()
    {
        return 3;
    }

    public string GetDataSubfix()
    {
        return "";
    }

    public void WriteToStream(MemoryStream stream)
    {
        RecordHelper.WriteBool(stream, _musicOn);
        RecordHelper.WriteBool(stream, _sfxOn);
        RecordHelper.WriteBool(stream, _neverShowPopup);
        RecordHelper.WriteLong(stream, _dateTimeForPopupRate.Ticks);
        RecordHelper.WriteBool(stream, _showRune);
    }

    public void ReadFromStream(MemoryStream stream)
    {
        _musicOn = RecordHelper.ReadBool(stream);
        _sfxOn = RecordHelper.ReadBool(stream);
        _neverShowPopup = RecordHelper.ReadBool(stream);
        _dateTimeForPopupRate = new DateTime(RecordHelper.ReadLong(stream));
        _showRune = RecordHelper.ReadBool(stream);
    }
    #endregion

    public void SaveRecord()
    {
        RMS.Instance.SaveRecord(this);
    }
}
