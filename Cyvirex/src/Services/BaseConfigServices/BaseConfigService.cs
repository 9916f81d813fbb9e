/*
 * Keeps the app's settings as one JSON string in a single BaseConfig row of database 1 and exposes
 * each setting as an observable property. Init must run first: it loads the row, or inserts one
 * with defaults, then copies the JSON values into the properties. After that, every setter that
 * changes a value calls UpdateAppConfig, which writes a fresh JSON snapshot of all settings to the
 * same row, and then raises PropertyChanged.
 */
using Cyvirex.Services.BaseDbServices;
using Cyvirex.Tables.DB1;

using System;

using Newtonsoft.Json;

using Xamarin.CommunityToolkit.ObjectModel;

namespace Cyvirex.Services.BaseConfigServices
{
  public class BaseConfigService : ObservableObject
  {
    #region Private Fields

    /// <summary>
    /// Cached settings row; it stays null until a row is found or Init creates one, and while it is
    /// null UpdateAppConfig writes nothing.
    /// </summary>
    BaseConfig _baseConfig;

    readonly Database1Service _database1Service;

    bool _appReviewed;
    string _dbVersion;
    int _fontSize;
    bool _hasButtonSounds;
    bool _hasHapticFeedback;
    bool _isAuthenticated;
    bool _isPasscodeLocked;
    int _language;
    bool _showStatusBar;
    int _themeMode;
    bool _useBiometricIds;

    #endregion

    #region Constructor
    public BaseConfigService(Database1Service database1Service)
    {
      _database1Service = database1Service;
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Queries the database only while no row is cached; if none exists it returns null and the
    /// next call queries again.
    /// </summary>
    BaseConfig GetAppConfig()
    {
      if (_baseConfig is null)
        _baseConfig = _database1Service.FindSingle<BaseConfig>();

      return _baseConfig;
    }

    #endregion

    #region Public Methods
    internal void Init()
    {
      _baseConfig = GetAppConfig();

      // First run: with no row, one is built from defaults, for example FontSize 100, which the
      // resource service turns into a scale of 1.
      if (_baseConfig is null)
      {
        _baseConfig = new BaseConfig()
        {
          SerializedBaseConfig = JsonConvert.SerializeObject(new
          {
            AppReviewed = false,
            DBVersion = string.Empty,
            FontSize = 100,
            HasButtonSounds = false,
            HasHapticFeedback = false,
            IsAuthenticated = false,
            IsPasscodeLocked = false,
            Language = 0,
            ShowStatusBar = true,
            ThemeMode = 0,
            UseBiometricIds = false
          })
        };
        // The Insert result is ignored; the values below are read from the JSON just built either
        // way.
        _ = _database1Service.Insert(_baseConfig);
      }

      // The JSON is read into a throwaway instance of this class, matching keys to property names;
      // that instance has no cached row, so its own setters write nothing.
      var tempAppConfig = JsonConvert.DeserializeObject<BaseConfigService>(_baseConfig.SerializedBaseConfig);
      // Each assignment goes through the setter, so every value that differs from the field's
      // starting default rewrites the row once; a stored FontSize of 120 against the initial 0
      // triggers one update.
      AppReviewed = tempAppConfig.AppReviewed;
      DBVersion = tempAppConfig.DBVersion;
      FontSize = tempAppConfig.FontSize;
      HasButtonSounds = tempAppConfig.HasButtonSounds;
      HasHapticFeedback = tempAppConfig.HasHapticFeedback;
      IsAuthenticated = tempAppConfig.IsAuthenticated;
      IsPasscodeLocked = tempAppConfig.IsPasscodeLocked;
      Language = tempAppConfig.Language;
      ShowStatusBar = tempAppConfig.ShowStatusBar;
      ThemeMode = tempAppConfig.ThemeMode;
      UseBiometricIds = tempAppConfig.UseBiometricIds;
    }

    /// <summary>
    /// Builds a new BaseConfig with the cached row's id and a JSON snapshot of all eleven
    /// properties, whose names become the keys Init reads back, then updates that row. The cached
    /// _baseConfig keeps the JSON it was loaded with.
    /// </summary>
    public virtual void UpdateAppConfig()
    {
      if (_baseConfig != null)
      {
        var config = new BaseConfig()
        {
          BaseConfigId = _baseConfig.BaseConfigId,
          SerializedBaseConfig = JsonConvert.SerializeObject(new
          {
            AppReviewed,
            DBVersion,
            FontSize,
            HasButtonSounds,
            HasHapticFeedback,
            IsAuthenticated,
            IsPasscodeLocked,
            Language,
            ShowStatusBar,
            ThemeMode,
            UseBiometricIds
          })
        };
        _database1Service.Database.Update(config);
      }
    }

    #endregion

    #region Properties
    /// <summary>
    /// Every setter follows the same pattern: an equal value does nothing, while a new value is
    /// stored, persisted, and only then announced through PropertyChanged.
    /// </summary>
    public bool AppReviewed
    {
      get => _appReviewed;
      set
      {
        if (_appReviewed != value)
        {
          _appReviewed = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public string DBVersion
    {
      get => _dbVersion;
      set
      {
        // Ordinal comparison, so null and the empty string count as different and setting an empty
        // string over null persists.
        if (!string.Equals(_dbVersion, value, StringComparison.Ordinal))
        {
          _dbVersion = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public int FontSize
    {
      get => _fontSize;
      set
      {
        if (_fontSize != value)
        {
          _fontSize = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool HasButtonSounds
    {
      get => _hasButtonSounds;
      set
      {
        if (_hasButtonSounds != value)
        {
          _hasButtonSounds = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool HasHapticFeedback
    {
      get => _hasHapticFeedback;
      set
      {
        if (_hasHapticFeedback != value)
        {
          _hasHapticFeedback = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool IsAuthenticated
    {
      get => _isAuthenticated;
      set
      {
        if (_isAuthenticated != value)
        {
          _isAuthenticated = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool IsPasscodeLocked
    {
      get => _isPasscodeLocked;
      set
      {
        if (_isPasscodeLocked != value)
        {
          _isPasscodeLocked = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public int Language
    {
      get => _language;
      set
      {
        if (_language != value)
        {
          _language = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool ShowStatusBar
    {
      get => _showStatusBar;
      set
      {
        if (_showStatusBar != value)
        {
          _showStatusBar = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public int ThemeMode
    {
      get => _themeMode;
      set
      {
        if (_themeMode != value)
        {
          _themeMode = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }
    public bool UseBiometricIds
    {
      get => _useBiometricIds;
      set
      {
        if (_useBiometricIds != value)
        {
          _useBiometricIds = value;
          UpdateAppConfig();
          OnPropertyChanged();
        }
      }
    }

    #endregion
  }
}
