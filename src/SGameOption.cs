/*
 * Holds the game's option state (account type, sound toggles, language, graphics quality,
 * post-effect flags, screen resolution and shader colour support) and persists it through Unity
 * PlayerPrefs, using the names of EPREF_NAME members as keys. LoadData reads the saved values
 * back, applies quality level and frame rate, and resolves the language before handing it to
 * GlobalLocal. Each Save method writes only its own keys, so callers pick the one that matches
 * what changed. For resolution, ResolutionWidthDEF and ResolutionHeightDEF must be filled before
 * any preset-list call: CalcResolution fills them from the current screen, and
 * CalcAspectScreenSize then picks a preset from the Android table.
 */
using UnityEngine;

// 게임 옵션
public struct SGameOption
{
    /// <summary>
    /// Backing field for AccountType; it changes only in LoadData and SaveDataAccountType, so
    /// memory and PlayerPrefs stay in step.
    /// </summary>
    private EACCOUNT_TYPE m_AccountType;

    /// <summary>
    /// Integer language index later cast to ELANGUAGE_TYPE; LoadData treats 0 as never chosen and
    /// replaces it with a value from SetDefaultLanguage.
    /// </summary>
    public int Language { get; set; } //언어

    /// <summary>
    /// Read-only from outside; use SaveDataAccountType or ClearAccountType to change it, since they
    /// also write the PlayerPrefs key.
    /// </summary>
    public EACCOUNT_TYPE AccountType
    {
        // 계정 타입(none, guest, google 등)
        get { return m_AccountType; }
    }

    // 백업한 계정이름
    public string BackupUserName { get; private set; }

    // 소셜 링크 정보가 있는지..
    public bool SocialLink { get; set; }


    /// -- select option player pref -----
    public enum EPREF_NAME
    {
        /// <summary>
        /// Each member's name, through ToString(), is the PlayerPrefs key, so renaming a member
        /// orphans that saved value, while reordering members changes nothing stored.
        /// </summary>
        AccountType, //계정타입

        BGM, //배경음
        SE, // 효과음

        ResolutionIdx, // 현재 화면 해상도 select

        ResolutionWidthDEF, //제조사 기본 화면 폭
        ResolutionHeightDEF, //제조사 기본 화면 높이

        ResolutionWidth, //현재 화면 적용 폭    
        ResolutionHeight,    //현재 화면 적용 높이

        BackupUserName, // 백업 계정이름
        Language,

        /// <summary>
        /// LoadData reads this key as a string and only checks whether it is non-empty; no method
        /// in this struct writes it.
        /// </summary>
        SocialLink, // 소셜 링크 정보가 있는지..
    }

    /// <summary>
    /// Stored as 1 or 0 by SaveData; LoadData treats a missing key as on.
    /// </summary>
    public bool BGM; //배경음 설정

    public bool SE; //효과음 설정

    //그래픽 품질
    //----------------------------------------------------------
    public int GraphicQualityNumber;


    //어둡게하기 파워의 이펙트
    public bool PP_Bloom;

    //색반전하기
    public bool PP_Color;

    //채도 강하게하기
    public bool PP_Vignette;
    //------------------------------------------

    public void CalcGraphicQuality()
    {
        // Always 5, which LoadData maps to 60 fps; because LoadData calls this, any earlier
        // GraphicQualityNumber is overwritten.
        GraphicQualityNumber = 5;
    }

    /// <summary>
    /// Resets in-memory values only; nothing is written to PlayerPrefs, and language, account and
    /// resolution are left as they are.
    /// </summary>
    public void SetDefault()
    {
        // Putting the level back to None makes DevieMemoryLevel measure SystemInfo again on its
        // next read.
        m_DeviceMemoryLevel = EDEVICE_MEMORY_LEVEL.None;
        BGM = true;
        SE = true;

        //----------------------------
        PP_Bloom = true;
        PP_Color = true;
        PP_Vignette = true;

        CalcGraphicQuality();
    }

    public void LoadData()
    {
        // A missing key gives 0, which is cast directly to EACCOUNT_TYPE.
        m_AccountType = (EACCOUNT_TYPE)PlayerPrefs.GetInt(EPREF_NAME.AccountType.ToString(), 0);
        // Unity's GetString returns an empty string for a missing key, so no saved link reads as
        // false and any non-empty text reads as true.
        SocialLink = string.IsNullOrEmpty(PlayerPrefs.GetString(EPREF_NAME.SocialLink.ToString())) ? false : true;        

        // A missing key defaults to 1 (on); any stored value other than 1, not just 0, turns the
        // sound off.
        if (1 == PlayerPrefs.GetInt(EPREF_NAME.BGM.ToString(), 1))
        {
            BGM = true;
        }
        else
        {
            BGM = false;
        }

        if (1 == PlayerPrefs.GetInt(EPREF_NAME.SE.ToString(), 1))
        {
            SE = true;
        }
        else
        {
            SE = false;
        }


        //기본값 계산
        CalcGraphicQuality();

        // Passing false for applyExpensiveChanges lets Unity skip costly changes such as
        // anti-aliasing when switching level.
        QualitySettings.SetQualityLevel(GraphicQualityNumber, false);

        //그래픽 품질에 따른 FPS 설정
        switch (GraphicQualityNumber)
        {
            // Quality levels 0 to 2 get 30 fps and 3 to 5 get 60 fps; any other value only logs a
            // warning and leaves targetFrameRate unchanged.
            case 0:
            case 1:
            case 2:
                Application.targetFrameRate = 30;
                break;
            case 3:
                Application.targetFrameRate = 60;
                break;
            case 4:
                Application.targetFrameRate = 60;
                break;
            case 5:
                Application.targetFrameRate = 60;
                break;
            default:
                Debug.LogWarningFormat("out of range... {0}", GraphicQualityNumber);
                break;
        }


        // 0 is the default when the key was never written; the detected language is not saved
        // here, so detection repeats on every load until SaveLanguage is called.
        Language = PlayerPrefs.GetInt(EPREF_NAME.Language.ToString(), 0);
        if (0 == Language)
        { // 언어가계산이 않됬다면 기본 언어설정
            SetDefaultLanguage();
        }

        // Runs after the zero check, so GlobalLocal receives the detected index rather than 0 on a
        // first launch.
        GlobalLocal.SetSelectLanguage((ELANGUAGE_TYPE)Language);

        // An empty string means no backup name was ever saved.
        BackupUserName = PlayerPrefs.GetString(EPREF_NAME.BackupUserName.ToString(), string.Empty);

        //화면해상도선택
        ResolutionIdx = PlayerPrefs.GetInt(EPREF_NAME.ResolutionIdx.ToString(), -1);

        //제조사 기본 화면 폭
        ResolutionWidthDEF = PlayerPrefs.GetInt(EPREF_NAME.ResolutionWidthDEF.ToString(), 0);

        //제조사 기본 화면 높이
        ResolutionHeightDEF = PlayerPrefs.GetInt(EPREF_NAME.ResolutionHeightDEF.ToString(), 0);

        //현재 화면 적용 폭
        ResolutionWidth = PlayerPrefs.GetInt(EPREF_NAME.ResolutionWidth.ToString(), 0);

        //현재 화면 적용 높이
        ResolutionHeight = PlayerPrefs.GetInt(EPREF_NAME.ResolutionHeight.ToString(), 0);
    }

    //기본 언어 설정
    public void SetDefaultLanguage()
    {
        // 2 is the fallback for every system language without its own case below. For example,
        // Polish breaks out early and keeps 2, the same value English sets explicitly.
        Language = 2; // 기본 언어
        switch (Application.systemLanguage)
        {
            // Listed languages that only break keep the fallback; grouping them this way shows
            // they were handled on purpose.
            case SystemLanguage.Afrikaans: //아프리칸스어
            case SystemLanguage.Arabic:    //아랍어
            case SystemLanguage.Basque:    // 바스크어
            case SystemLanguage.Belarusian: //벨라루스어
            case SystemLanguage.Bulgarian:  //불가리아어
            case SystemLanguage.Catalan:    //카탈로니어
                break;
            // Both Chinese and ChineseSimplified map to 6, and only ChineseTraditional gets 5.
            case SystemLanguage.Chinese:
                Language = 6;
                break;
            case SystemLanguage.Czech:  //체코
                break;
            case SystemLanguage.Danish:
                Language = 16;
                break;
            case SystemLanguage.Dutch:
                Language = 21;
                break;
            case SystemLanguage.English:
                Language = 2;
                break;
            case SystemLanguage.Estonian:
            case SystemLanguage.Faroese:    //페로제도어
                break;
            case SystemLanguage.Finnish:
                Language = 19;
                break;
            case SystemLanguage.French:
                Language = 15;
                break;
            case SystemLanguage.German:
                Language = 3;
                break;
            case SystemLanguage.Greek:
            case SystemLanguage.Hebrew: // 헤브루어
            case SystemLanguage.Hungarian:  //헝가리
            case SystemLanguage.Icelandic:  //아이슬란드
                break;
            case SystemLanguage.Indonesian:
                Language = 12;
                break;
            case SystemLanguage.Italian:
                Language = 10;
                break;
            case SystemLanguage.Japanese:
                Language = 4;
                break;
            case SystemLanguage.Korean:
                Language = 1;
                break;
            case SystemLanguage.Latvian: //라트비아어
            case SystemLanguage.Lithuanian:
                break;
            case SystemLanguage.Norwegian:  //노르웨이어
                Language = 20;
                break;
            case SystemLanguage.Polish:
                break;
            case SystemLanguage.Portuguese: //포루투갈
                Language = 8;
                break;
            case SystemLanguage.Romanian:
                break;
            case SystemLanguage.Russian:
                Language = 9;
                break;
            case SystemLanguage.SerboCroatian:
            case SystemLanguage.Slovak:
            case SystemLanguage.Slovenian:  //슬로베니아어
                break;
            case SystemLanguage.Spanish:
                Language = 7;
                break;
            case SystemLanguage.Swedish:    //스웨덴
                Language = 18;
                break;
            case SystemLanguage.Thai:
                Language = 13;
                break;
            case SystemLanguage.Turkish:
                Language = 11;
                break;
            case SystemLanguage.Ukrainian:
            case SystemLanguage.Unknown:
                break;
            case SystemLanguage.Vietnamese:
                Language = 14;
                break;
            case SystemLanguage.ChineseSimplified:
                Language = 6;
                break;
            case SystemLanguage.ChineseTraditional:
                Language = 5;
                break;
            default:
                break;
        }
    }
    //언어 설정
    public void SaveLanguage()
    {
        // Writes only the language key and flushes at once; other option changes need their own
        // Save methods.
        PlayerPrefs.SetInt(EPREF_NAME.Language.ToString(), Language);


        PlayerPrefs.Save();
    }

    //디바이스 메모리 정보
    private EDEVICE_MEMORY_LEVEL m_DeviceMemoryLevel;
    /// <summary>
    /// Lazily classifies device RAM and caches the result. systemMemorySize is in megabytes and
    /// both bounds include the limit: 1024 gives Below1Gbyte, 1536 or 2048 give Below2Gbyte, and
    /// 3072 gives Up2Gbyte.
    /// </summary>
    public EDEVICE_MEMORY_LEVEL DevieMemoryLevel
    {
        get
        {
            // None works as the not-yet-measured marker; after the first read the cached level is
            // returned until SetDefault resets it.
            if (m_DeviceMemoryLevel == EDEVICE_MEMORY_LEVEL.None)
            {
                if (SystemInfo.systemMemorySize <= 1024)
                {
                    m_DeviceMemoryLevel = EDEVICE_MEMORY_LEVEL.Below1Gbyte;
                }
                else if (SystemInfo.systemMemorySize <= 2048)
                {
                    m_DeviceMemoryLevel = EDEVICE_MEMORY_LEVEL.Below2Gbyte;
                }
                else
                {
                    m_DeviceMemoryLevel = EDEVICE_MEMORY_LEVEL.Up2Gbyte;
                }
            }
            return m_DeviceMemoryLevel;
        }
    }

    /// <summary>
    /// Shortcut that records ACCOUNT_NONE; Save decides whether PlayerPrefs is flushed now.
    /// </summary>
    public void ClearAccountType(bool Save)
    {
        SaveDataAccountType(EACCOUNT_TYPE.ACCOUNT_NONE, Save);
    }
    /// <summary>
    /// Updates the field and the PlayerPrefs value together; with Save false the value sits in
    /// PlayerPrefs but is not flushed until some later PlayerPrefs.Save call.
    /// </summary>
    public void SaveDataAccountType(EACCOUNT_TYPE type, bool Save = true)
    {
        m_AccountType = type;
        PlayerPrefs.SetInt(EPREF_NAME.AccountType.ToString(), (int)m_AccountType);
        if (Save)
        {
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Persists only the two sound toggles as 1 or 0; the post-effect flags and graphics quality
    /// are never written.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt(EPREF_NAME.BGM.ToString(), BGM ? 1 : 0);
        PlayerPrefs.SetInt(EPREF_NAME.SE.ToString(), SE ? 1 : 0);


        PlayerPrefs.Save();
    }

    /// <summary>
    /// Caches the name in memory, then writes and flushes it; a null or empty name reads back as
    /// empty in LoadData.
    /// </summary>
    public void SaveBackupName(string UserName)
    {
        BackupUserName = UserName;
        PlayerPrefs.SetString(EPREF_NAME.BackupUserName.ToString(), BackupUserName);

        PlayerPrefs.Save();
    }
    /// <summary>
    /// Acts only on toggles that are off; turning a toggle back on does nothing here, so restarting
    /// music is left to the caller.
    /// </summary>
    public void CheckSystem() // 사운드 꺼짐 확인
    {
        if (!BGM)
        {//배경음 끔
            // Music is stopped and cleared before IsBGM is set to false, so playback is shut down
            // at the moment the flag changes.
            Global.SoundAction.StopBGM();
            Global.SoundAction.ClearBGM();
            Global.SoundAction.IsBGM = BGM;
        }

        if (!SE)
        {//효과음 끔
            Global.SoundAction.IsSE = SE;
        }
    }

    #region resolution
    //Aspect ratio로 계산한 화면 해상도
    public struct ScreenSize
    {
        /// <summary>
        /// One preset resolution in pixels; the preset lists hold these in descending width, so
        /// index 0 is the largest.
        /// </summary>
        public int w;
        public int h;
        public ScreenSize(int width, int height)
        {
            w = width;
            h = height;
        }
    }
    /// <summary>
    /// Applies the preset at ResolutionIdx from the Android table. ResolutionIdx must be a valid
    /// index into that list for the current DEF values, and -1 aborts before anything is written.
    /// </summary>
    public void SaveResolution(bool Save = false)
    {
        if (ResolutionIdx == -1)
        {
            Debug.Log("Error ResolutionIdx==-1");
            return;
        }

        // The index is stored even if the list below turns out null, in which case the saved width
        // and height stay as they were.
        PlayerPrefs.SetInt(EPREF_NAME.ResolutionIdx.ToString(), ResolutionIdx);

        // Uses the Android table whatever the platform, so it returns null unless the DEF width
        // and height are set and match a known aspect.
        var sizeArr = GetScreenSizeFromAndroid();
        if (sizeArr != null)
        {
            ResolutionWidth = sizeArr[ResolutionIdx].w;
            ResolutionHeight = sizeArr[ResolutionIdx].h;

            PlayerPrefs.SetInt(EPREF_NAME.ResolutionWidth.ToString(), ResolutionWidth);
            PlayerPrefs.SetInt(EPREF_NAME.ResolutionHeight.ToString(), ResolutionHeight);
            Screen.SetResolution(ResolutionWidth, ResolutionHeight, true);
        }

        // Save defaults to false, so the values sit in PlayerPrefs without being flushed unless
        // the caller asks.
        if (Save)
        {
            PlayerPrefs.Save();
        }
    }

    //Opetion resoltion idx
    public int ResolutionIdx { get; set; }
    //Device resolution width
    public int ResolutionWidthDEF { get; set; }
    //Device resoulution height
    public int ResolutionHeightDEF { get; set; }
    //Apply screen width
    public int ResolutionWidth { get; set; }
    //Apply screen height
    public int ResolutionHeight { get; set; }

    /// <summary>
    /// On first run, when no applied size is stored (width or height is 0), picks a resolution from
    /// the current one and saves it. Otherwise it re-applies the stored size. LoadData must run
    /// first, or the stored values are still 0.
    /// </summary>
    public void CalcResolution()
    {
        if (0 == ResolutionWidth || 0 == ResolutionHeight)
        {
            // currentResolution is the display's mode; Screen.width and Screen.height are logged
            // next to it because they can differ.
            Resolution size = Screen.currentResolution;
            ResolutionWidthDEF = size.width;
            ResolutionHeightDEF = size.height;

            Debug.Log(string.Format("cur Resoulution: {0} X {1} ScreenSize:{2} X {3}",
                size.width, 
                size.height,
                Screen.width,
                Screen.height ));
            // May lower size to a preset and sets ResolutionIdx to the chosen entry, or to -1 when
            // there is no match.
            CalcAspectScreenSize(ref size);
            if (ResolutionIdx == -1)
            {
                // Zeroing the device size keeps later preset-list calls returning null; since
                // nothing is saved, the next launch tries detection again.
                ResolutionWidthDEF = ResolutionHeightDEF = 0;
            }
            else
            {
                // The size here is the preset chosen by CalcAspectScreenSize, which can be smaller
                // than the device's native resolution.
                ResolutionWidth = size.width;
                ResolutionHeight = size.height;

                PlayerPrefs.SetInt(EPREF_NAME.ResolutionWidthDEF.ToString(), ResolutionWidthDEF);
                PlayerPrefs.SetInt(EPREF_NAME.ResolutionHeightDEF.ToString(), ResolutionHeightDEF);
                PlayerPrefs.SetInt(EPREF_NAME.ResolutionWidth.ToString(), ResolutionWidth);
                PlayerPrefs.SetInt(EPREF_NAME.ResolutionHeight.ToString(), ResolutionHeight);
                PlayerPrefs.SetInt(EPREF_NAME.ResolutionIdx.ToString(), ResolutionIdx);
                // Flushes before SetResolution so the choice is on disk even if the resolution
                // change disrupts the app.
                PlayerPrefs.Save();
                Screen.SetResolution(size.width, size.height, true);
            }
            
        }
        else
        {
            // Re-applies the stored size in fullscreen without checking it against the current
            // display.
            Screen.SetResolution(ResolutionWidth, ResolutionHeight, true);
        }
    }
    


    /// <summary>
    /// Builds the Android preset ladder for the device aspect ratio, listing only presets no wider
    /// than the device. Example: 2220x1080 gives 2220/1080 = 2.0556, rounded to 2.06, which yields
    /// [2220x1080, 1480x720]. A ratio not in the table returns null.
    /// </summary>
    public System.Collections.Generic.List<ScreenSize> GetScreenSizeFromAndroid()
    {
        if (ResolutionWidthDEF == 0 || ResolutionHeightDEF == 0)
        {
            Debug.LogError("set Android ResolutionWidthDEF or ResolutionHeightDEF");
            return null;
        }
        System.Collections.Generic.List<ScreenSize> list;
        // Rounding to two decimals lets exact float comparisons work; 1920x1080 gives 1.7778, then
        // 1.78, the 16:9 branch.
        float aspect = (float)System.Math.Round((float)ResolutionWidthDEF / (float)ResolutionHeightDEF, 2);
        // The 2.06 check must stay ahead of the others, since each ratio takes exactly one branch.
        if (aspect == 2.06f) // 18.5:9
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2960)
            {
                list.Add(new ScreenSize(2960, 1440));
            }
            if (ResolutionWidthDEF >= 2220)
            {
                list.Add(new ScreenSize(2220, 1080));
            }
            if (ResolutionWidthDEF >= 1480)
            {
                list.Add(new ScreenSize(1480, 720));
            }
        }
        else if (aspect == 2.00f) // 18:9
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2880)
            {
                list.Add(new ScreenSize(2880, 1440));
            }
            if (ResolutionWidthDEF >= 2160)
            {
                list.Add(new ScreenSize(2160, 1080));
            }
            if (ResolutionWidthDEF >= 1440)
            {
                list.Add(new ScreenSize(1440, 720));
            }
        }
        else if (aspect == 1.78f) // 16:9
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 3840)
            {
                list.Add(new ScreenSize(3840, 2160));
            }
            if (ResolutionWidthDEF >= 2560)
            {
                list.Add(new ScreenSize(2560, 1440));
            }
            if (ResolutionWidthDEF >= 1920)
            {
                list.Add(new ScreenSize(1920, 1080));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 720));
            }
            if (ResolutionWidthDEF >= 960)
            {
                list.Add(new ScreenSize(960, 540));
            }
            if (ResolutionWidthDEF >= 854)
            {
                list.Add(new ScreenSize(854, 480));
            }
        }
        else if (aspect == 1.6f)// 16:10
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2560)
            {
                list.Add(new ScreenSize(2560, 1600));
            }
            if (ResolutionWidthDEF >= 1920)
            {
                list.Add(new ScreenSize(1920, 1200));
            }
            if (ResolutionWidthDEF >= 1680)
            {
                list.Add(new ScreenSize(1680, 1050));
            }
            if (ResolutionWidthDEF >= 1440)
            {
                list.Add(new ScreenSize(1440, 900));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 800));
            }
        }
        else if (aspect == 1.5f)// 3:2
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 1440)
            {
                list.Add(new ScreenSize(1440, 960));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 854));
            }
            if (ResolutionWidthDEF >= 1152)
            {
                list.Add(new ScreenSize(1152, 768));
            }
        }
        else if (aspect == 1.33f)// 4:3
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2048)
            {
                list.Add(new ScreenSize(2048, 1536));
            }
            if (ResolutionWidthDEF >= 1600)
            {
                list.Add(new ScreenSize(1600, 1200));
            }
            if (ResolutionWidthDEF >= 1536)
            {
                list.Add(new ScreenSize(1536, 1152));
            }
            if (ResolutionWidthDEF >= 1400)
            {
                list.Add(new ScreenSize(1400, 1050));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 960));
            }
            if (ResolutionWidthDEF >= 1024)
            {
                list.Add(new ScreenSize(1024, 768));
            }
            if (ResolutionWidthDEF >= 800)
            {
                list.Add(new ScreenSize(800, 600));
            }
        }
        else if (aspect == 1.25f)// 5:4
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2560)
            {
                list.Add(new ScreenSize(2560, 2048));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 1024));
            }
        }
        else if (aspect == 1.67f)// 5:3
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2560)
            {
                list.Add(new ScreenSize(2560, 1536));
            }
            if (ResolutionWidthDEF >= 1920)
            {
                list.Add(new ScreenSize(1920, 1152));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 768));
            }
            if (ResolutionWidthDEF >= 800)
            {
                list.Add(new ScreenSize(800, 480));
            }
        }
        else
        {
            return null;
        }

        // An empty list (device narrower than the smallest preset) becomes null, so callers need
        // only a null check.
        if (list.Count == 0)
        {
            list = null;
        }
        return list;
    }

    /// <summary>
    /// Same approach as the Android table, but with iOS presets, and 16:9 also accepts 1.77.
    /// Nothing in this struct calls it, so the resolution path here always uses the Android list.
    /// </summary>
    public System.Collections.Generic.List<ScreenSize> GetScreenSizeFromIOS()
    {
        if (ResolutionWidthDEF == 0 || ResolutionHeightDEF == 0)
        {
            Debug.LogWarning("set IOS ResolutionWidthDEF or ResolutionHeightDEF");
            return null;
        }
        System.Collections.Generic.List<ScreenSize> list;
        float aspect = (float)System.Math.Round((float)ResolutionWidthDEF / (float)ResolutionHeightDEF, 2);
        // Accepts both 1.77 and 1.78; for example 2208x1242 gives 1.7778, which rounds to 1.78.
        if (aspect == 1.78f ||
            aspect == 1.77f) // 16:9
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 3840)
            {
                list.Add(new ScreenSize(3840, 2160));
            }
            if (ResolutionWidthDEF >= 2560)
            {
                list.Add(new ScreenSize(2560, 1440));
            }
            if (ResolutionWidthDEF >= 2208)
            {
                list.Add(new ScreenSize(2208, 1242));
            }
            if (ResolutionWidthDEF >= 1920)
            {
                list.Add(new ScreenSize(1920, 1080));
            }
            if (ResolutionWidthDEF >= 1334)
            {
                list.Add(new ScreenSize(1334, 750));
            }
            if (ResolutionWidthDEF >= 1136)
            {
                list.Add(new ScreenSize(1136, 640));
            }
            if (ResolutionWidthDEF >= 960)
            {
                list.Add(new ScreenSize(960, 540));
            }
            if (ResolutionWidthDEF >= 854)
            {
                list.Add(new ScreenSize(854, 480));
            }
        }
        else if (aspect == 1.50f)// 3:2
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 960)
            {
                list.Add(new ScreenSize(960, 640));
            }
            if (ResolutionWidthDEF >= 480)
            {
                list.Add(new ScreenSize(480, 320));
            }
        }
        else if (aspect == 1.33f)// 4:3
        {
            list = new System.Collections.Generic.List<ScreenSize>();
            if (ResolutionWidthDEF >= 2732)
            {
                list.Add(new ScreenSize(2732, 2048));
            }
            if (ResolutionWidthDEF >= 2048)
            {
                list.Add(new ScreenSize(2048, 1536));
            }
            if (ResolutionWidthDEF >= 1600)
            {
                list.Add(new ScreenSize(1600, 1200));
            }
            if (ResolutionWidthDEF >= 1400)
            {
                list.Add(new ScreenSize(1400, 1050));
            }
            if (ResolutionWidthDEF >= 1280)
            {
                list.Add(new ScreenSize(1280, 960));
            }
            if (ResolutionWidthDEF >= 1024)
            {
                list.Add(new ScreenSize(1024, 768));
            }
        }
        else
        {
            return null;
        }

        if (list.Count == 0)
        {
            list = null;
        }
        return list;
    }

    //Calculate AspectScreen Size
    public void CalcAspectScreenSize(ref Resolution size)
    {
        // Cleared first so that -1 reliably means no preset was chosen for every early return
        // below.
        ResolutionIdx = -1;

        var screenArr = GetScreenSizeFromAndroid();

        if (screenArr == null )
        { // not support
            Debug.Log("Not Support");
            return;
        }
        // Looks for a preset that exactly equals the device resolution; without an exact match the
        // device is treated as unsupported.
        for (int i = 0; i < screenArr.Count; ++i)
        {//Same reoulution support
            if (screenArr[i].w == size.width)
            {
                if (screenArr[i].h == size.height)
                {
                    ResolutionIdx = i;
                    break;
                }
            }
        }

        if (ResolutionIdx != -1)
        {//간격 가변 할경우 사용 다음 해상도 선택-검색된 해상도가 마지막이 아니면
            // Steps one preset smaller unless the match is already last, but stays put if that
            // next preset is under both 1280 wide and 720 high. Example: 1920x1080 moves to
            // 1280x720, while 1280x720 would step to 960x540, which is below both limits, so it
            // stays at index 0.
            if (ResolutionIdx != screenArr.Count - 1)
            {
                int addNext = ResolutionIdx + 1;
                if (screenArr[addNext].w < 1280)
                {
                    if (screenArr[addNext].h < 720)
                    {
                        addNext -= 1;
                    }
                }
                ResolutionIdx = addNext;
            }            
        }
        
        if (ResolutionIdx == -1)
        {
            Debug.Log("resolution search not found");
            // 제조사가 지원하지 않는 해상도
            return;
        }

        // This holds when the chosen preset is not smaller in either dimension than the device,
        // which means the native size is still selected; the search then picks the exact-match
        // index again.
        if (screenArr[ResolutionIdx].w >= size.width || screenArr[ResolutionIdx].h >= size.height)
        {
            //제조사 해상도보다 높으면 원래꺼로 사용..
            for (int i = 0; i < screenArr.Count; ++i)
            {
                if (screenArr[i].w == size.width)
                {
                    if (screenArr[i].h == size.height)
                    {
                        ResolutionIdx = i;
                        break;
                    }
                }
            }
        }

        // Writes the choice back through the ref parameter so CalcResolution can store and apply
        // it.
        size.width = screenArr[ResolutionIdx].w;
        size.height = screenArr[ResolutionIdx].h;        
        Debug.Log(string.Format("Set Resolution:{0} x {1}", size.width, size.height));
    }
    #endregion

    private enum ESUPPORT_SHADER_COLOR_TYPE
    {
        NotSupport,
        ColorGrading,
        ColorSuite,
    }

    /// <summary>
    /// Starts as NotSupport (the enum's zero value) until CheckShaderSupport runs.
    /// </summary>
    private ESUPPORT_SHADER_COLOR_TYPE m_eSupportShaderColorType;

    /// <summary>
    /// True only for ColorGrading, so it reads false before CheckShaderSupport has been called.
    /// </summary>
    public bool IsSupportColorGrading
    {
        get
        {
            if (ESUPPORT_SHADER_COLOR_TYPE.ColorGrading == m_eSupportShaderColorType)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Picks ColorGrading only on OpenGLES3 or Vulkan devices that can render to ARGBHalf textures;
    /// every other case gets ColorSuite, so NotSupport is never assigned.
    /// </summary>
    public void CheckShaderSupport()
    {
        switch (SystemInfo.graphicsDeviceType)
        {
            case UnityEngine.Rendering.GraphicsDeviceType.OpenGLES3:
            case UnityEngine.Rendering.GraphicsDeviceType.Vulkan:
                {//HDR Support-Rendering buffer
                    // ARGBHalf stores 16-bit floats per channel, the HDR render buffer that the
                    // grading path needs.
                    if (SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf))
                    {
                        m_eSupportShaderColorType = ESUPPORT_SHADER_COLOR_TYPE.ColorGrading;

                    }
                    else
                    {
                        m_eSupportShaderColorType = ESUPPORT_SHADER_COLOR_TYPE.ColorSuite;
                    }
                }
                break;
            default:
                m_eSupportShaderColorType = ESUPPORT_SHADER_COLOR_TYPE.ColorSuite;
                break;
        }
    }

}
