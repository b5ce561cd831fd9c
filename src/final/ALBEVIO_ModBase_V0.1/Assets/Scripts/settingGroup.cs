/// <summary>
/// Drives a settings screen. It reads values from the static `config` class, shows them in NGUI
/// labels, and gives each row left/right handlers that step a setting within its range. Most
/// handlers apply the new value at once to `QualitySettings`, `SoundManager` or `ModEngine`.
/// `Start` picks the string table, works out the current and maximum resolution indices, clones an
/// existing row to add the mod rows, and then calls `defaultSettings` to fill every label.
/// `saveSettings` writes `config` to `PlayerPrefs` and refreshes the labels, while resolution and
/// window mode only reach the screen through `gApplyResolution`. Labels are chosen by index into
/// `_charMaster`, so every language table must keep the same index layout.
/// </summary>
public class settingGroup : UnityEngine.MonoBehaviour
{
    public UIButton _gTab01Btn;

    public UIButton _gTab02Btn;

    public UnityEngine.GameObject _gTab01Inner;

    public UnityEngine.GameObject _gTab02Inner;

    public UILabel _gT01C01value;

    public UILabel _gT02C01value;

    public UILabel _gT02C02value;

    public UILabel _gT02C03value;

    public UILabel _gT02C04value;

    public UILabel _gT02C05value;

    public UILabel _gT02C06value;

    public UILabel _gT02C07value;

    public UILabel _gT02C08value;

    /// <summary>
    /// Gates the preset cascade in `gT01C01left`/`gT01C01right`, which only runs while this is 0.
    /// It starts at 0, and `gSwitchTab01` sets it to 2 and `gSwitchTab02` to 1, so the cascade only
    /// applies before either tab switch method has been called.
    /// </summary>
    private int _gCurrentSelect;

    public UILabel _gResLabel;

    public UILabel _gWinLabel;

    /// <summary>
    /// True means windowed. `gApplyResolution` passes its negation as the full-screen flag, and
    /// only that call applies it to the screen.
    /// </summary>
    private bool _gWinCurrentMode;

    /// <summary>
    /// Row index into `_resoList`, or -1 when the screen width at start matched no row. Lower
    /// indices are larger resolutions.
    /// </summary>
    private int _gResCurrentSize;

    /// <summary>
    /// Row of `_resoList` whose width equals the monitor's current resolution. `gResRight` will not
    /// step below it. If no row matches, it keeps its default of 0, and stepping is then bounded
    /// only by the top of the list.
    /// </summary>
    private int _gResMaxSize;

    public UILabel _sC01value;
 
    public UILabel _sC02value;

    public UILabel _sC03value;

    public UILabel _mC01value;

    public UILabel _mC02value;

    public UILabel _mC03value;

    public UILabel _mC04value;

    public UISlider _mC05slider;

    public UILabel _mC06value;

    /// <summary>
    /// Table the label code indexes. `Start` and `Update` point it at `_charJP` or `_charEN`
    /// according to `config._language`.
    /// </summary>
    private string[] _charMaster;

    public UILabel _VanillaModeValue;

    public UILabel _VanillaModeLabel;

    public UILabel _ModOverlayColorValue;

    public UILabel _ModOverlayColorLabel;

    /// <summary>
    /// Index layout shared by every table, read through the English entries: 0/1 enabled/disabled,
    /// 2/3/4 the three quality words, 5/6 full screen/window, 10 + language the language name, 15
    /// the anti-alias label, 16/17 strong/weak, and 18/19 the always-simple on/off words.
    /// </summary>
    private string[] _charJP = new string[]
    {
        "あり",
        "なし",
        "きれい",
        "標準",
        "シンプル",
        "フルスクリーン",
        "ウインドウ",
        string.Empty,
        string.Empty,
        string.Empty,
        "Japanese",
        "English",
        "English",
        "English",
        "English",
        "FXAA",
        "強",
        "弱",
        "あり",
        "なし"
    };

    private string[] _charEN = new string[]
    {
        "Enabled",
        "Disabled",
        "Beautiful",
        "Good",
        "Simple",
        "Full screen",
        "Window",
        string.Empty,
        string.Empty,
        string.Empty,
        "Japanese",
        "English",
        "English",
        "English",
        "English",
        "FXAA",
        "Strong",
        "Weak",
        "Simple",
        "Complex"
    };

    private string[] _charChT = new string[]
    {
        "啟用",
        "停用",
        "優質",
        "良好",
        "簡化",
        "全屏",
        "窗口",
        string.Empty,
        string.Empty,
        string.Empty,
        "English",
        "English",
        "English",
        "English",
        "English",
        "FXAA",
        "強",
        "弱",
        "啟用",
        "停用"
    };

    private string[] _charChS = new string[]
    {
        "启用",
        "停用",
        "优质",
        "良好",
        "简化",
        "全屏",
        "窗口",
        string.Empty,
        string.Empty,
        string.Empty,
        "English",
        "English",
        "English",
        "English",
        "English",
        "FXAA",
        "強",
        "弱",
        "启用",
        "停用"
    };

    private string[] _charKr = new string[]
    {
        "Enabled",
        "Disabled",
        "Beautiful",
        "Good",
        "Simple",
        "Full screen",
        "Window",
        string.Empty,
        string.Empty,
        string.Empty,
        "English",
        "English",
        "English",
        "English",
        "English",
        "FXAA",
        "강",
        "약",
        "Complex",
        "Simple"
    };

    /// <summary>
    /// Width/height rows ordered from largest to smallest. The "left" handler moves toward smaller
    /// sizes by raising the index.
    /// </summary>
    private int[,] _resoList = new int[,]
    {
        {
            3840,
            2160
        },
        {
            3200,
            1800
        },
        {
            2560,
            1440
        },
        {
            2048,
            1152
        },
        {
            1920,
            1080
        },
        {
            1600,
            900
        },
        {
            1440,
            810
        },
        {
            1366,
            768
        },
        {
            1280,
            720
        },
        {
            1136,
            640
        },
        {
            1024,
            576
        }
    };

    /// <summary>
    /// The order matters. `_charMaster` must be set before `defaultSettings` indexes it, and the
    /// cloned mod rows must exist before `defaultSettings` writes `_VanillaModeValue`.
    /// </summary>
    private void Start()
    {
        this._gLockTab01();
        // Stores windowed as the inverse of Unity's full-screen flag.
        if (UnityEngine.Screen.fullScreen)
        {
            this._gWinCurrentMode = false;
        }
        else
        {
            this._gWinCurrentMode = true;
        }
        // -1 stays if no row width equals `Screen.width`. For example, a 1680-wide window leaves
        // -1, and the label then shows the raw screen size.
        this._gResCurrentSize = -1;
        // Only widths are compared, so a 1920x1200 screen still maps to the 1920x1080 row. If
        // several rows matched, the last would win.
        for (int i = 0; i < this._resoList.GetLength(0); i++)
        {
            if (UnityEngine.Screen.width == this._resoList[i, 0])
            {
                this._gResCurrentSize = i;
            }
            if (UnityEngine.Screen.currentResolution.width == this._resoList[i, 0])
            {
                this._gResMaxSize = i;
            }
        }
        // Any language other than 0 or 1 is reset to 1, so later `10 + config._language` lookups
        // stay at index 10 or 11.
        if (config._language == 0)
        {
            this._charMaster = this._charJP;
        }
        else if (config._language == 1)
        {
            this._charMaster = this._charEN;
        }
        else
        {
            config._language = 1;
            this._charMaster = this._charEN;
        }
        // The vanilla-mode row is cloned only in debug mode, but the highlight row is always
        // created.
        if (config._usingDebug)
        {
            CreateVanillaButton();
        }
        CreateModHighlightButton();
        this.defaultSettings();
    }

    /// <summary>
    /// Re-points `_charMaster` every frame, so that after `mC01left`/`mC01right` change the
    /// language, later label writes use the new table. Labels already shown only change when
    /// `defaultSettings` runs again. Values other than 0 or 1 leave the table unchanged.
    /// </summary>
    private void Update()
    {
    
        if(config._language == 0)
        {
            _charMaster = _charJP;
        }
        else if(config._language == 1)
        {
            _charMaster = _charEN;
        }
    }

    /// <summary>
    /// Rebuilds every label from `config` and the current screen. It is called at start and after
    /// each save, so it has to agree with the per-button handlers on which index means what.
    /// </summary>
    private void defaultSettings()
    {
        if (config._language == 0)
        {
            Localization.language = "Japanese";
        }
        else if (config._language == 1)
        {
            Localization.language = "English";
        }
        else
        {
            config._language = 1;
            Localization.language = "English";
        }
        // With no matching row, the live screen size is shown, for example "1680*1050". Otherwise
        // the size comes from the selected row.
        if (this._gResCurrentSize == -1)
        {
            this._gResLabel.text = UnityEngine.Screen.width + "*" + UnityEngine.Screen.height;
        }
        else
        {
            this._gResLabel.text = string.Concat(new object[]
            {
                this._resoList[this._gResCurrentSize, 0],
                "*",
                this._resoList[this._gResCurrentSize, 1]
            });
        }
        if (UnityEngine.Screen.fullScreen)
        {
            this._gWinLabel.text = this._charMaster[5];
        }
        else
        {
            this._gWinLabel.text = this._charMaster[6];
        }
        // Quality 0..2 maps to index 4..2: 2 gives index 2 (Beautiful), 1 gives index 3 (Good),
        // and 0 gives index 4 (Simple). Both tabs show the same base quality.
        this._gT01C01value.text = this._charMaster[4 - config._gBaseQuality];
        this._gT02C01value.text = this._charMaster[4 - config._gBaseQuality];
        // Motion blur 2 shows the high-quality word, 1 the simple word and 0 disabled. Any other
        // value leaves the label as it was.
        if (config._gMotionBlur == 2)
        {
            this._gT02C02value.text = this._charMaster[2];
        }
        else if (config._gMotionBlur == 1)
        {
            this._gT02C02value.text = this._charMaster[4];
        }
        else if (config._gMotionBlur == 0)
        {
            this._gT02C02value.text = this._charMaster[1];
        }
        if (config._gSSAO)
        {
            this._gT02C03value.text = this._charMaster[0];
        }
        else
        {
            this._gT02C03value.text = this._charMaster[1];
        }
        // Unlike motion blur, any shadow value other than 2 or 1 falls through to the disabled
        // text.
        if (config._gShadow == 2)
        {
            this._gT02C04value.text = this._charMaster[2];
        }
        else if (config._gShadow == 1)
        {
            this._gT02C04value.text = this._charMaster[4];
        }
        else
        {
            this._gT02C04value.text = this._charMaster[1];
        }
        if (config._gAntialias)
        {
            this._gT02C05value.text = this._charMaster[15];
        }
        else
        {
            this._gT02C05value.text = this._charMaster[1];
        }
        if (config._gAlwaysSimple)
        {
            this._gT02C06value.text = this._charMaster[18];
        }
        else
        {
            this._gT02C06value.text = this._charMaster[19];
        }
        if (config._gBreakEffects)
        {
            this._gT02C07value.text = this._charMaster[0];
        }
        else
        {
            this._gT02C07value.text = this._charMaster[1];
        }
        if (config._gLightEffects)
        {
            this._gT02C08value.text = this._charMaster[16];
        }
        else
        {
            this._gT02C08value.text = this._charMaster[17];
        }
        this._sC01value.text = config._sBGMvol.ToString();
        this._sC02value.text = config._sSEvol.ToString();
        this._sC03value.text = config._sVOICEvol.ToString();
        // Index 10 or 11 selects the language name. This relies on `_language` being 0 or 1, which
        // the reset above ensures.
        this._mC01value.text = this._charMaster[10 + config._language];
        if (config._uiType == 1)
        {
            this._mC03value.text = "type-01(Small)";
        }
        else if (config._uiType == 2)
        {
            this._mC03value.text = "type-02(Large)";
        }
        // Voice type -1 means no voice, 0 is tagged EN, and every positive type is tagged JP.
        // `mC02left`/`mC02right` format it the same way.
        if (config._voiceType == -1)
        {
            this._mC02value.text = "No voice";
        }
        else if (config._voiceType == 0)
        {
            this._mC02value.text = config._voiceType.ToString() + " (EN)";
        }
        else
        {
            this._mC02value.text = config._voiceType.ToString() + " (JP)";
        }
        if (config._forcefeedback)
        {
            this._mC04value.text = this._charMaster[0];
        }
        else
        {
            this._mC04value.text = this._charMaster[1];
        }
        this._mC05slider.value = config._stearSensibility;
        if (config._usingCreativeMode)
        {
            this._mC06value.text = this._charMaster[0];
        }
        else
        {
            this._mC06value.text = this._charMaster[1];
        }

        // `_VanillaModeValue` is only assigned by `CreateVanillaButton`, which `Start` calls only
        // in debug mode, so this stays behind the same flag.
        if (config._usingDebug)
        {
            if (ModEngine._runningMod == true)
            {
                this._VanillaModeValue.text = this._charMaster[0];
            }
            else
            {
                this._VanillaModeValue.text = this._charMaster[1];
            }
        }

        // The static flag makes the welcome voice play once per run, even though `defaultSettings`
        // runs on every save.
        if (!commonVariables._welcomeVoiceOnce)
        {
            commonVariables._welcomeVoiceOnce = true;
            SoundManager.Instance.PlayVoice(config._voiceType, 19);
        }
    }

    /// <summary>
    /// Persists `config` and the two `ModEngine` flags under fixed `PlayerPrefs` keys, with
    /// booleans stored as 0/1 through `Convert.ToInt32`. Resolution and window mode are not written
    /// here.
    /// </summary>
    public void saveSettings()
    {
        UnityEngine.PlayerPrefs.SetInt("cfgLang", config._language);
        UnityEngine.PlayerPrefs.SetInt("cfgVoiceType", config._voiceType);
        UnityEngine.PlayerPrefs.SetInt("cfgUi", config._uiType);
        UnityEngine.PlayerPrefs.SetInt("cfgBaseQuality", config._gBaseQuality);
        UnityEngine.PlayerPrefs.SetInt("cfgBlur", config._gMotionBlur);
        UnityEngine.PlayerPrefs.SetInt("cfgAntialias", System.Convert.ToInt32(config._gAntialias));
        UnityEngine.PlayerPrefs.SetInt("cfgSsao", System.Convert.ToInt32(config._gSSAO));
        UnityEngine.PlayerPrefs.SetInt("cfgShadow", config._gShadow);
        UnityEngine.PlayerPrefs.SetInt("cfgSeff", System.Convert.ToInt32(config._gAlwaysSimple));
        UnityEngine.PlayerPrefs.SetInt("cfgBeff", System.Convert.ToInt32(config._gBreakEffects));
        UnityEngine.PlayerPrefs.SetInt("cfgLight", System.Convert.ToInt32(config._gLightEffects));
        UnityEngine.PlayerPrefs.SetInt("cfgBgm", config._sBGMvol);
        UnityEngine.PlayerPrefs.SetInt("cfgSe", config._sSEvol);
        UnityEngine.PlayerPrefs.SetInt("cfgVoice", config._sVOICEvol);
        UnityEngine.PlayerPrefs.SetInt("cfgVib", System.Convert.ToInt32(config._forcefeedback));
        UnityEngine.PlayerPrefs.SetFloat("cfgStSens", config._stearSensibility);
        UnityEngine.PlayerPrefs.SetInt("cfgCreative", System.Convert.ToInt32(config._usingCreativeMode));
        UnityEngine.PlayerPrefs.SetInt("cfgVanilla", System.Convert.ToInt32(ModEngine._runningMod));
        UnityEngine.PlayerPrefs.SetInt("cfgHighlight", System.Convert.ToInt32(ModEngine._highlightModParts));

        // Maps the sensitivity to an axis value: 0 gives 1, 0.5 gives 6, and 1 gives 11. The same
        // value is passed as both `cInput` arguments.
        float sensibilityForcfeedback = (config._stearSensibility * 10) + 1f;
        cInput.SetAxis("turn", "left", "right", sensibilityForcfeedback, sensibilityForcfeedback);

        // Re-fetches the localized row label for text entry 22 so that it follows a language
        // change made before saving.
        if (config._usingDebug)
        {
            _VanillaModeLabel.text = ModLocalization.LocalizationEditor(22);
        }
        
        // Refreshes the labels, including `Localization.language`, so a language chosen with
        // `mC01left`/`mC01right` takes effect here.
        this.defaultSettings();
        SoundManager.Instance.PlayVoice(config._voiceType, 20);
    }

    /// <summary>
    /// Shows the first graphics tab and disables its own tab button so only the other tab can be
    /// clicked.
    /// </summary>
    public void gSwitchTab01()
    {
        this._gTab01Inner.SetActive(true);
        this._gTab02Inner.SetActive(false);
        this._gLockTab01();
        // Any value other than 0 stops the base-quality handlers from overwriting the detailed
        // settings.
        this._gCurrentSelect = 2;
    }

    public void gSwitchTab02()
    {
        this._gTab01Inner.SetActive(false);
        this._gTab02Inner.SetActive(true);
        this._gLockTab02();
        this._gCurrentSelect = 1;
    }

    /// <summary>
    /// Lowers base quality one step (2 to 1, or 1 to 0) and moves Unity's quality level down with
    /// it. At 0 it does nothing but play the sound. `DecreaseLevel(false)` skips applying expensive
    /// changes.
    /// </summary>
    public void gT01C01left()
    {
        if (config._gBaseQuality == 2)
        {
            config._gBaseQuality--;
            this._gT01C01value.text = this._charMaster[3];
            this._gT02C01value.text = this._charMaster[3];
            UnityEngine.QualitySettings.DecreaseLevel(false);
            // Preset for the new level. At level 1 shadows are medium, blur and anti-alias are on,
            // and SSAO is off. At level 0 nearly everything is off and shadow resolution is low.
            // Only `config` and shadow resolution change here, so tab-2 labels show the new values
            // only after `defaultSettings` runs again.
            if (this._gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = true;
                config._gShadow = 1;
                config._gSSAO = false;
                config._gMotionBlur = 2;

                config._gAntialias = true;
                UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Medium;
            }
        }
        else if (config._gBaseQuality == 1)
        {
            config._gBaseQuality--;
            this._gT01C01value.text = this._charMaster[4];
            this._gT02C01value.text = this._charMaster[4];
            UnityEngine.QualitySettings.DecreaseLevel(false);
            if (this._gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = false;
                config._gShadow = 0;
                config._gSSAO = false;
                config._gMotionBlur = 0;

                config._gAntialias = false;
                UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Low;
            }
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Raises base quality one step and moves Unity's level up. It mirrors `gT01C01left`, and at 2
    /// it only plays the sound. Reaching level 2 turns on SSAO and high shadows and clears
    /// always-simple.
    /// </summary>
    public void gT01C01right()
    {
        if (config._gBaseQuality == 0)
        {
            config._gBaseQuality++;
            this._gT01C01value.text = this._charMaster[3];
            this._gT02C01value.text = this._charMaster[3];
            UnityEngine.QualitySettings.IncreaseLevel(false);
            if (this._gCurrentSelect == 0)
            {
                config._gAlwaysSimple = true;
                config._gBreakEffects = true;
                config._gShadow = 1;
                config._gSSAO = false;
                config._gMotionBlur = 2;

                config._gAntialias = true;
                UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Medium;
            }
        }
        else if (config._gBaseQuality == 1)
        {
            config._gBaseQuality++;
            this._gT01C01value.text = this._charMaster[2];
            this._gT02C01value.text = this._charMaster[2];
            UnityEngine.QualitySettings.IncreaseLevel(false);
            if (this._gCurrentSelect == 0)
            {
                config._gAlwaysSimple = false;
                config._gBreakEffects = true;
                config._gShadow = 2;
                config._gSSAO = true;
                config._gMotionBlur = 2;

                config._gAntialias = true;
                UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.High;
            }
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Motion blur steps through 0..2 without wrapping, and at either end the call only plays the
    /// sound. Labels follow the same mapping as `defaultSettings`.
    /// </summary>
    public void gT02C02left()
    {
        if (config._gMotionBlur == 2)
        {
            config._gMotionBlur--;
            this._gT02C02value.text = this._charMaster[4];
        }
        else if (config._gMotionBlur == 1)
        {
            config._gMotionBlur--;
            this._gT02C02value.text = this._charMaster[1];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C02right()
    {
        if (config._gMotionBlur == 0)
        {
            config._gMotionBlur++;
            this._gT02C02value.text = this._charMaster[4];
        }
        else if (config._gMotionBlur == 1)
        {
            config._gMotionBlur++;
            this._gT02C02value.text = this._charMaster[2];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C03left()
    {
        if (config._gSSAO)
        {
            config._gSSAO = false;
            this._gT02C03value.text = this._charMaster[1];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C03right()
    {
        if (!config._gSSAO)
        {
            config._gSSAO = true;
            this._gT02C03value.text = this._charMaster[0];
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Shadows step through 0..2, and each step also sets Unity's shadow resolution: 2 is High, 1
    /// is Medium and 0 is Low.
    /// </summary>
    public void gT02C04left()
    {
        if (config._gShadow == 2)
        {
            config._gShadow--;
            this._gT02C04value.text = this._charMaster[4];
            UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Medium;
        }
        else if (config._gShadow == 1)
        {
            config._gShadow--;
            this._gT02C04value.text = this._charMaster[1];
            UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Low;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C04right()
    {
        if (config._gShadow == 0)
        {
            config._gShadow++;
            this._gT02C04value.text = this._charMaster[4];
            UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.Medium;
        }
        else if (config._gShadow == 1)
        {
            config._gShadow++;
            this._gT02C04value.text = this._charMaster[2];
            UnityEngine.QualitySettings.shadowResolution = UnityEngine.ShadowResolution.High;
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// The on/off pairs from here to `gT02C08right` only change `config` and the label when the
    /// value actually flips. The click sound plays either way.
    /// </summary>
    public void gT02C05left()
    {
        if (config._gAntialias)
        {
            config._gAntialias = false;
            this._gT02C05value.text = this._charMaster[1];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C05right()
    {
        if (!config._gAntialias)
        {
            config._gAntialias = true;
            this._gT02C05value.text = this._charMaster[15];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C06left()
    {
        if (config._gAlwaysSimple)
        {
            config._gAlwaysSimple = false;

            this._gT02C06value.text = this._charMaster[19];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C06right()
    {
        if (!config._gAlwaysSimple)
        {
            config._gAlwaysSimple = true;
            this._gT02C06value.text = this._charMaster[18];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C07left()
    {
        if (config._gBreakEffects)
        {
            config._gBreakEffects = false;
            this._gT02C07value.text = this._charMaster[1];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C07right()
    {
        if (!config._gBreakEffects)
        {
            config._gBreakEffects = true;
            this._gT02C07value.text = this._charMaster[0];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C08left()
    {
        if (config._gLightEffects)
        {
            config._gLightEffects = false;
            this._gT02C08value.text = this._charMaster[17];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void gT02C08right()
    {
        if (!config._gLightEffects)
        {
            config._gLightEffects = true;
            this._gT02C08value.text = this._charMaster[16];
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// "Left" raises the index, giving a smaller resolution, and stops at the last row (1024x576).
    /// From -1 the first step lands on row 0, 3840x2160.
    /// </summary>
    public void gResLeft()
    {
        if (this._gResCurrentSize < this._resoList.GetLength(0) - 1)
        {
            this._gResCurrentSize++;
            this._gResLabel.text = string.Concat(new object[]
            {
                this._resoList[this._gResCurrentSize, 0],
                "*",
                this._resoList[this._gResCurrentSize, 1]
            });
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// "Right" lowers the index toward larger sizes but stops at `_gResMaxSize`. For example, on a
    /// 2560-wide monitor the maximum is row 2, so 3200 and 3840 cannot be selected.
    /// </summary>
    public void gResRight()
    {
        if (this._gResCurrentSize > this._gResMaxSize)
        {
            this._gResCurrentSize--;
            this._gResLabel.text = string.Concat(new object[]
            {
                this._resoList[this._gResCurrentSize, 0],
                "*",
                this._resoList[this._gResCurrentSize, 1]
            });
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Only records the choice and updates the label. Nothing changes on screen until
    /// `gApplyResolution`.
    /// </summary>
    public void gWinLeft()
    {
        this._gWinCurrentMode = true;
        this._gWinLabel.text = this._charMaster[6];
        SoundManager.Instance.PlaySE(3);
    }

    public void gWinRight()
    {
        this._gWinCurrentMode = false;
        this._gWinLabel.text = this._charMaster[5];
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// With no matching row, the current size is kept and only the window mode changes.
    /// </summary>
    public void gApplyResolution()
    {
        if (this._gResCurrentSize == -1)
        {
            UnityEngine.Screen.SetResolution(UnityEngine.Screen.width, UnityEngine.Screen.height, !this._gWinCurrentMode);
            return;
        }
        UnityEngine.Screen.SetResolution(this._resoList[this._gResCurrentSize, 0], this._resoList[this._gResCurrentSize, 1], !this._gWinCurrentMode);
    }

    /// <summary>
    /// Disables the first tab's button, because its page is showing, and enables the other one.
    /// `_gLockTab02` is the mirror image.
    /// </summary>
    private void _gLockTab01()
    {
        this._gTab01Btn.isEnabled = false;
        this._gTab02Btn.isEnabled = true;
    }

    private void _gLockTab02()
    {
        this._gTab02Btn.isEnabled = false;
        this._gTab01Btn.isEnabled = true;
    }

    /// <summary>
    /// Volume 0..10 is kept as an integer and scaled by 0.1 into `SoundManager`, so 7 becomes 0.7.
    /// </summary>
    public void sC01left()
    {
        if (config._sBGMvol != 0)
        {
            config._sBGMvol--;
            this._sC01value.text = config._sBGMvol.ToString();
            SoundManager.Instance.volume.BGM = (float)config._sBGMvol * 0.1f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void sC01right()
    {
        if (config._sBGMvol != 10)
        {
            config._sBGMvol++;
            this._sC01value.text = config._sBGMvol.ToString();
            SoundManager.Instance.volume.BGM = (float)config._sBGMvol * 0.1f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void sC02left()
    {
        if (config._sSEvol != 0)
        {
            config._sSEvol--;
            this._sC02value.text = config._sSEvol.ToString();
            // Sound effects use a 0.08 factor instead, so the top setting of 10 gives 0.8, not
            // 1.0.
            SoundManager.Instance.volume.SE = (float)config._sSEvol * 0.08f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void sC02right()
    {
        if (config._sSEvol != 10)
        {
            config._sSEvol++;
            this._sC02value.text = config._sSEvol.ToString();
            SoundManager.Instance.volume.SE = (float)config._sSEvol * 0.08f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void sC03left()
    {
        if (config._sVOICEvol != 0)
        {
            config._sVOICEvol--;
            this._sC03value.text = config._sVOICEvol.ToString();
            SoundManager.Instance.volume.Voice = (float)config._sVOICEvol * 0.1f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void sC03right()
    {
        if (config._sVOICEvol != 10)
        {
            config._sVOICEvol++;
            this._sC03value.text = config._sVOICEvol.ToString();
            SoundManager.Instance.volume.Voice = (float)config._sVOICEvol * 0.1f;
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Only sets `config._language`. The shown table changes on the next `Update`, and
    /// `Localization` changes only when `defaultSettings` runs, through `saveSettings`.
    /// </summary>
    public void mC01left()
    {
        if (config._language != 0)
        {
            config._language = 0;
            this._mC01value.text = this._charMaster[10 + config._language];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void mC01right()
    {
        if (config._language != 1)
        {
            config._language = 1;
            this._mC01value.text = this._charMaster[10 + config._language];
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Steps the voice type down to -1 and plays sample clip 2 in the new voice. Unlike the other
    /// rows, it plays no click sound.
    /// </summary>
    public void mC02left()
    {
        if (config._voiceType != -1)
        {
            config._voiceType--;
            if (config._voiceType == -1)
            {
                this._mC02value.text = "No voice";
            }
            else if (config._voiceType == 0)
            {
                this._mC02value.text = config._voiceType.ToString() + " (EN)";
            }
            else
            {
                this._mC02value.text = config._voiceType.ToString() + " (JP)";
            }
            SoundManager.Instance.PlayVoice(config._voiceType, 2);
        }
    }

    /// <summary>
    /// Steps the voice type up to 11, the highest value allowed, and previews it with clip 2.
    /// </summary>
    public void mC02right()
    {
        if (config._voiceType != 11)
        {
            config._voiceType++;
            if (config._voiceType == -1)
            {
                this._mC02value.text = "No voice";
            }
            else if (config._voiceType == 0)
            {
                this._mC02value.text = config._voiceType.ToString() + " (EN)";
            }
            else
            {
                this._mC02value.text = config._voiceType.ToString() + " (JP)";
            }
            SoundManager.Instance.PlayVoice(config._voiceType, 2);
        }
    }

    /// <summary>
    /// UI type toggles between 1 (small) and 2 (large). Any other stored value leaves both buttons
    /// inert.
    /// </summary>
    public void mC03left()
    {
        if (config._uiType == 2)
        {
            config._uiType--;
            this._mC03value.text = "type-01(Small)";
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void mC03right()
    {
        if (config._uiType == 1)
        {
            config._uiType++;
            this._mC03value.text = "type-02(Large)";
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void mC04left()
    {
        if (config._forcefeedback)
        {
            config._forcefeedback = false;
            this._mC04value.text = this._charMaster[1];
        }
        SoundManager.Instance.PlaySE(3);
    }

    public void mC04Right()
    {
        if (!config._forcefeedback)
        {
            config._forcefeedback = true;
            this._mC04value.text = this._charMaster[0];
        }
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Copies the slider value straight into `config` with no clamping. The input axis only picks
    /// it up on `saveSettings`.
    /// </summary>
    public void mC05update()
    {
        config._stearSensibility = this._mC05slider.value;
    }

    public void mC06left()
    {
        config._usingCreativeMode = false;
        this._mC06value.text = this._charMaster[1];
        SoundManager.Instance.PlaySE(3);
    }

    public void mC06right()
    {
        config._usingCreativeMode = true;
        this._mC06value.text = this._charMaster[0];
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Clears the mod-running flag and lets `ModPartManagment.UIAtlasSwitcher` react to it right
    /// away. The flag is saved as "cfgVanilla" on save.
    /// </summary>
    public void VanillaModeLeft()
    {
        ModEngine._runningMod = false;
        this._VanillaModeValue.text = this._charMaster[1];
        ModPartManagment.UIAtlasSwitcher();
        SoundManager.Instance.PlaySE(3);
    }

    public void VanillaModeRight()
    {
        ModEngine._runningMod = true;
        this._VanillaModeValue.text = this._charMaster[0];
        ModPartManagment.UIAtlasSwitcher();
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Builds the vanilla-mode row by cloning the "list06" row under the same parent and then
    /// rewiring the clone. It depends on that scene path and on child objects named "value",
    /// "btnRight", "btnLeft" and "name".
    /// </summary>
    public void CreateVanillaButton()
    {
        UnityEngine.GameObject objItem = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.GameObject.Find("UI Root/settingMasterContainer/misc/tab01inner/list06"), UnityEngine.GameObject.Find("UI Root/settingMasterContainer/misc/tab01inner").transform);
        _VanillaModeValue = objItem.transform.Find("value").GetComponent<UILabel>();
        UIButton btnright = objItem.transform.Find("btnRight").GetComponent<UIButton>();
        UIButton btnleft = objItem.transform.Find("btnLeft").GetComponent<UIButton>();
        // `UILocalize` is removed so it does not replace the custom text set on the next lines
        // with its localized key.
        UnityEngine.Object.Destroy(objItem.transform.Find("name").GetComponent<UILocalize>());
        _VanillaModeLabel = objItem.transform.Find("name").GetComponent<UILabel>();
        _VanillaModeLabel.text = ModLocalization.LocalizationEditor(22);

        // The template row's buttons call `mC06left`/`mC06right`. Those callbacks are detached
        // from the clone and replaced so this row does not toggle creative mode.
        EventDelegate.Remove(btnright.onClick, new EventDelegate.Callback(this.mC06right));
        EventDelegate.Remove(btnleft.onClick, new EventDelegate.Callback(this.mC06left));

        EventDelegate.Set(btnright.onClick, new EventDelegate.Callback(this.VanillaModeRight));
        EventDelegate.Set(btnleft.onClick, new EventDelegate.Callback(this.VanillaModeLeft));
        // Moves the clone to its own slot so it does not sit on top of the template row.
        objItem.transform.localPosition = new UnityEngine.Vector3(-2f, 170f);

        // The value is picked from `_charEN` or `_charJP` directly by language. Any language other
        // than 0 falls back to the English words.
        if (config._language == 1)
        {
            if (ModEngine._runningMod == true)
            {
                this._VanillaModeValue.text = this._charEN[0];

            }
            else
            {
                this._VanillaModeValue.text = this._charEN[1];
            }
        }
        else if (config._language == 0)
        {
            if (ModEngine._runningMod == true)
            {
                this._VanillaModeValue.text = this._charJP[0];

            }
            else
            {
                this._VanillaModeValue.text = this._charJP[1];
            }
        }
        else
        {
            if (ModEngine._runningMod == true)
            {
                this._VanillaModeValue.text = this._charEN[0];

            }
            else
            {
                this._VanillaModeValue.text = this._charEN[1];
            }
        }
    }

    /// <summary>
    /// Sets the highlight flag saved as "cfgHighlight". Unlike the vanilla row, nothing else is
    /// notified.
    /// </summary>
    public void ModOverlayColorLeft()
    {
        ModEngine._highlightModParts = false;
        this._ModOverlayColorValue.text = this._charMaster[1];
        SoundManager.Instance.PlaySE(3);
    }

    public void ModOverlayColorRight()
    {
        ModEngine._highlightModParts = true;
        this._ModOverlayColorValue.text = this._charMaster[0];
        SoundManager.Instance.PlaySE(3);
    }

    /// <summary>
    /// Builds a second clone of the same template row for the highlight option, using the same
    /// steps as `CreateVanillaButton` but a different position and callbacks.
    /// </summary>
    public void CreateModHighlightButton()
    {
        UnityEngine.GameObject objItem = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(UnityEngine.GameObject.Find("UI Root/settingMasterContainer/misc/tab01inner/list06"), UnityEngine.GameObject.Find("UI Root/settingMasterContainer/misc/tab01inner").transform);
        _ModOverlayColorValue = objItem.transform.Find("value").GetComponent<UILabel>();
        UIButton btnright = objItem.transform.Find("btnRight").GetComponent<UIButton>();
        UIButton btnleft = objItem.transform.Find("btnLeft").GetComponent<UIButton>();
        UnityEngine.Object.Destroy(objItem.transform.Find("name").GetComponent<UILocalize>());
        _ModOverlayColorLabel = objItem.transform.Find("name").GetComponent<UILabel>();
        // This label is fixed English text, whatever the language.
        _ModOverlayColorLabel.text = "Highlight Mod Components";

        EventDelegate.Remove(btnright.onClick, new EventDelegate.Callback(this.mC06right));
        EventDelegate.Remove(btnleft.onClick, new EventDelegate.Callback(this.mC06left));

        EventDelegate.Set(btnright.onClick, new EventDelegate.Callback(this.ModOverlayColorRight));
        EventDelegate.Set(btnleft.onClick, new EventDelegate.Callback(this.ModOverlayColorLeft));
        // Placed at y = -180, away from the vanilla row at y = 170, so the two clones do not
        // overlap.
        objItem.transform.localPosition = new UnityEngine.Vector3(-2f, -180f);

        if (config._language == 1)
        {
            if (ModEngine._highlightModParts == true)
            {
                this._ModOverlayColorValue.text = this._charEN[0];

            }
            else
            {
                this._ModOverlayColorValue.text = this._charEN[1];
            }
        }
        else if (config._language == 0)
        {
            if (ModEngine._highlightModParts == true)
            {
                this._ModOverlayColorValue.text = this._charJP[0];

            }
            else
            {
                this._ModOverlayColorValue.text = this._charJP[1];
            }
        }
        else
        {
            if (ModEngine._highlightModParts == true)
            {
                this._ModOverlayColorValue.text = this._charEN[0];

            }
            else
            {
                this._ModOverlayColorValue.text = this._charEN[1];
            }
        }
    }
}
