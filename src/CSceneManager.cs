/*
 * Single persistent scene controller: the first instance registers as Global.SceneMgr, survives
 * scene changes and owns the CSceneBase for the current map. A load request stores an end callback
 * and a loading-window flag. A coroutine then sets Global.IsLoading and passes through the
 * "loading" scene to the target, where it builds the matching CSceneBase, calls Init, makes the
 * target current and calls CompleteLoadLevel. The stored callback fires later, at most once, when
 * CompleteMapInformation or CompleteMap calls EndCallBack. The class also plays TransitionKit
 * screen effects and applies bloom settings to the main camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

using Prime31.TransitionKit;

public class CSceneManager : MonoBehaviour 
{
    #region Var
    /// <summary>
    /// Logic object for the shown map; Co_LoadScene replaces it on each load, and Start runs Init
    /// on the one made in Awake.
    /// </summary>
    private CSceneBase m_CurSceneBase;
    public CSceneBase CurSceneBase
    {
        get
        {
            return m_CurSceneBase;
        }
        set
        {
            m_CurSceneBase = value;
        }
    }

    /// <summary>
    /// Map now shown; it is set only after the new scene has finished loading, so during a load it
    /// still names the previous map.
    /// </summary>
    public EMAP CurrentFieldID
    {
        get;
        set;
    }
    /// <summary>
    /// Target map of a load in progress; it is reset to NONE once the target becomes current.
    /// </summary>
    public EMAP LoadingFieldID
    {
        get;
        set;
    }

    /// <summary>
    /// Set by each EMAP load request and read by both load coroutines, so LoadLoginScene and the
    /// string overload reuse the last value.
    /// </summary>
    private bool isViewLoadingWindow = false;
    /// <summary>
    /// Held from LoadLevel_Scene until EndCallBack runs it; a new load request overwrites a
    /// callback that has not yet fired.
    /// </summary>
    private Action m_EndCallback;
    #endregion
    #region Unity API

    /// <summary>
    /// Only the first instance registers as Global.SceneMgr. It starts in the login state,
    /// EMAP.STARTING. A later copy is switched off, so its Start never runs, and destroyed.
    /// </summary>
    private void Awake()
    {
        if(Global.SceneMgr != null)
        {
            enabled = false;
            Destroy(gameObject);
            return;
        }
        Global.SceneMgr = this;

        CurrentFieldID = EMAP.STARTING;
        // The scene object is built here, but its Init waits for Start, which Unity runs after the
        // Awake calls of the loaded objects.
        m_CurSceneBase = CreateSceneBase(CurrentFieldID);
    }

    private void Start() 
    {       
        m_CurSceneBase.Init();

        // Passing the component keeps its GameObject alive, so the load coroutines running on it
        // survive the scene changes they trigger.
        DontDestroyOnLoad(this);
    }
    #endregion

    public bool IsGameScene()
    {
        // True only for PLAY_BATTLE; every other map gives false.
        return CurrentFieldID.Equals(EMAP.PLAY_BATTLE) ? true : false;
    }
    #region Scene
    /// <summary>
    /// Effect presets for PlayTransition; the one played is read from m_TrasitionType.
    /// </summary>
    public enum TrasitionType
    {
        Fade,
        VerticalSlices,
        TriangleSlices,
        PixelateFinalScaleEffect,
        Twirl,
        Blur,
        WackyBlur,
        BigSquares,
        LittleSquares,
        Ripples,
        FishEye,
        FishEye_alternate_params,
        Doorway,
        Doorway_reversed,
        Wind,
        CurvedWind,
        Mask
    }
    public TrasitionType m_TrasitionType;
    /// <summary>
    /// Read only by the Mask preset.
    /// </summary>
    public Texture2D m_MaskTexture;

    public virtual void LoadLevel_Scene(EMAP mapName, bool ViewLoadingWindow = true, Action EndCallback = null)
    {
        // Background music is cleared up front, before any scene change starts.
        Global.SoundAction.ClearBGM();

        m_EndCallback = EndCallback;
        isViewLoadingWindow = ViewLoadingWindow;

        LoadingFieldID = mapName;
        // Scene names are the enum member names, e.g. EMAP.STARTING loads the scene named
        // STARTING.
        LoadLevel_Scene(mapName.ToString());
    }

    public void LoadLevel_Scene(string SceneName)
    {
        // When this overload is called directly, it uses the flag from the last EMAP request and
        // leaves LoadingFieldID unchanged, so the scene object built afterwards follows whatever
        // LoadingFieldID holds.
        if (isViewLoadingWindow)
        {
            Global.WindowMgr.OpenLoadingWindow(true);
        }

        // Stopping by name first ends a load still in progress, so only the newest request
        // continues; Unity stops only coroutines started with the same string.
        StopCoroutine("Coroutine_LoadLevel_Scene");
        StartCoroutine("Coroutine_LoadLevel_Scene", SceneName);
    }

    private IEnumerator Coroutine_LoadLevel_Scene(string SceneName)
    {
        // Stays true until Co_LoadScene finishes, covering both scene loads.
        Global.IsLoading = true;
        Global.GameMgr.StartLoadLevel(isViewLoadingWindow);
        Global.WindowMgr.StartLoadLevel();
        Global.SoundAction.Enable(false);

        // The intermediate loading scene replaces the old scene first, and yielding the
        // AsyncOperation waits until it is fully in before the target load starts.
        yield return SceneManager.LoadSceneAsync("loading");
        yield return Co_LoadScene(SceneName);
    }

    private IEnumerator Co_LoadScene(string SceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(SceneName);
        while (!async.isDone)
        {
            // Yielding 0 resumes on the next frame, so isDone is polled once per frame.
            yield return 0;
        }

        // Built only after the target scene is in, so Init and CompleteLoadLevel work on the new
        // scene's objects.
        CurSceneBase = CreateSceneBase(LoadingFieldID);
        CurSceneBase.Init();

        // This must happen before CompleteLoadLevel, because CSceneGame checks CurrentFieldID for
        // PLAY_BATTLE there.
        CurrentFieldID = LoadingFieldID;
        LoadingFieldID = EMAP.NONE;

        CurSceneBase.CompleteLoadLevel();
 
        // Runs after CompleteLoadLevel returns, so the waiting window that CSceneGame plays there
        // is stopped here.
        Global.WindowMgr.WaitingWindow.Stop();
        Global.IsLoading = false;
    }

    /// <summary>
    /// Plays the preset chosen in the serialized m_TrasitionType field.
    /// </summary>
    public void PlayTransition()
    {
        PlayTransition(m_TrasitionType);
    }
    private void PlayTransition(TrasitionType transitionType)
    {
        switch (transitionType)
        {
            case TrasitionType.Fade:
                var c = new FadeTransition
                {
                    fadedDelay = 1f
                };
                FadeTransition fade = c;
                TransitionKit.instance.transitionWithDelegate(fade);
                break;

            case TrasitionType.VerticalSlices:
                // Integer Random.Range excludes its maximum, so the effect gets 3 to 19 slices.
                var d = new VerticalSlicesTransition
                {
                    nextScene = -1,
                    divisions = UnityEngine.Random.Range(3, 20)
                };
                VerticalSlicesTransition vertical = d;
                TransitionKit.instance.transitionWithDelegate(vertical);
                break;
            case TrasitionType.TriangleSlices:
                // Same exclusive bound as above: 2 to 9 divisions.
                var d1 = new TriangleSlicesTransition
                {
                    nextScene = -1,
                    divisions = UnityEngine.Random.Range(2, 10)
                };
                TriangleSlicesTransition triangle = d1;
                TransitionKit.instance.transitionWithDelegate(triangle);
                break;
            case TrasitionType.PixelateFinalScaleEffect:
                {
                    // Picks one member of the pixelate end-effect enum at random; the exclusive
                    // upper bound keeps the index between 0 and Length - 1.
                    Array values = Enum.GetValues(typeof(PixelateTransition.PixelateFinalScaleEffect));
                    var i = (PixelateTransition.PixelateFinalScaleEffect)values.GetValue(UnityEngine.Random.Range(0, values.Length));
                    var e = new PixelateTransition
                    {
                        nextScene = -1,
                        finalScaleEffect = i,
                        duration = 1f
                    };
                    PixelateTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            case TrasitionType.Twirl:
                break;
            case TrasitionType.Blur:
                {
                    var e = new BlurTransition
                    {
                        nextScene = -1,
                        duration = 2f,
                        blurMax = 0.01f
                    };
                    BlurTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            // Same effect as Blur, but with a blurMax of 1 instead of 0.01 and half the duration.
            case TrasitionType.WackyBlur:
                {
                    var e = new BlurTransition
                    {
                        duration = 1f,
                        blurMax = 1f
                    };
                    BlurTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            // The two square presets share a 2 second duration and differ in squareSize, color and
            // smoothness.
            case TrasitionType.BigSquares:
                {
                    var e = new SquaresTransition
                    {
                        nextScene = -1,
                        duration = 2f,
                        squareSize = new Vector2(5f, 4f),
                        smoothness = 0
                    };
                    SquaresTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            case TrasitionType.LittleSquares:
                {
                    var e = new SquaresTransition
                    {
                        nextScene = -1,
                        duration = 2f,
                        squareSize = new Vector2(64f, 45f),
                        squareColor = Color.black,
                        smoothness = 0.1f,
                    };
                    SquaresTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            case TrasitionType.Ripples:
                {
                    var e = new RippleTransition
                    {
                        nextScene = -1,
                        duration = 1f,
                        amplitude = 1500f,
                        speed = 20f
                    };
                    RippleTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            case TrasitionType.FishEye:
                {
                    var e = new FishEyeTransition
                    {
                        nextScene = -1,
                        duration = 1f,
                        size = 0.08f,
                        zoom = 10f,
                        colorSeparation = 3f
                    };
                    TransitionKit.instance.transitionWithDelegate(e);
                }
                break;
            // Same effect as FishEye, with a longer duration, larger size and zoom, and weaker
            // color separation.
            case TrasitionType.FishEye_alternate_params:
                {
                    var e = new FishEyeTransition
                    {
                        nextScene = -1,
                        duration = 2f,
                        size = 0.2f,
                        zoom = 100f,
                        colorSeparation = 0.1f
                    };
                    TransitionKit.instance.transitionWithDelegate(e);
                }
                break;
            case TrasitionType.Doorway:
                {
                    var e = new DoorwayTransition
                    {
                        nextScene = -1,
                        duration = 1f,
                        perspective = 1.5f,
                        depth = 3f,
                        runEffectInReverse = false
                    };
                    DoorwayTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            // Runs the doorway in reverse with a flatter perspective; depth is left at the
            // effect's own default.
            case TrasitionType.Doorway_reversed:
                {
                    var e = new DoorwayTransition
                    {
                        nextScene = -1,
                        duration = 1f,
                        perspective = 1.1f,
                        runEffectInReverse = true
                    };
                    DoorwayTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            case TrasitionType.Wind:
                {
                    var e = new WindTransition
                    {
                        nextScene = -1,
                        duration = 1f,
                        size = 0.3f
                    };
                    WindTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            // Wind preset with curved wind over 300 vertical segments; the other values match
            // Wind.
            case TrasitionType.CurvedWind:
                {
                    var e = new WindTransition
                    {
                        useCurvedWind = true,
                        nextScene = -1,
                        duration = 1f,
                        size = 0.3f,
                        windVerticalSegments = 300f
                    };
                    WindTransition f = e;
                    TransitionKit.instance.transitionWithDelegate(f);
                }
                break;
            // Draws the inspector mask texture over black and is the shortest preset, at 0.2
            // seconds.
            case TrasitionType.Mask:
                {
                    ImageMaskTransition e = new ImageMaskTransition
                    {
                        maskTexture = m_MaskTexture,
                        backgroundColor = Color.black,
                        duration = 0.2f
                    };		
                    TransitionKit.instance.transitionWithDelegate(e);
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// Only STARTING gives the login object; every other value, NONE included, gives CSceneGame,
    /// e.g. PLAY_BATTLE.
    /// </summary>
    private CSceneBase CreateSceneBase(EMAP FieldID)
    {
        switch (FieldID)
        {
            case EMAP.STARTING:                 //로그인 시작 씬(카드 덱 / 로그인 버튼들)
                return new CSceneLogin();
            default:
                break;
        }
        return new CSceneGame();                //게임시작(스테이지화면)
    }

    public void UpdateShadowOption()
    {
        // A slash in the name makes Find follow the hierarchy path, so the light under Lightmap
        // Lights is tried first, then any object with the plain name.
        GameObject Dire_Light = GameObject.Find("Lightmap Lights/Directional light");
        if(Dire_Light == null)
        {
            Dire_Light = GameObject.Find("Directional light");
        }

        if(Dire_Light == null)
        {
            Debug.LogWarning("Directional light is null");
            return;
        }
        
    }

    /// <summary>
    /// Called by CSceneGame once preloading is done; it only fires the pending end callback.
    /// </summary>
    public void CompleteMapInformation()
    {
        EndCallBack();
    }

    public void PreloadPoolFromDeco(Action EndPreload)
    {
        // Only PLAY_BATTLE passes; for any other map an error is logged and EndPreload is never
        // called.
        EMAP Check = Global.SceneMgr.CurrentFieldID;
        switch (Check)
        {
            case EMAP.PLAY_BATTLE:              
                break;
            default:
                Debug.LogError("Out of Range");
                return;
        }

        if (EndPreload != null)
        {
            EndPreload();
        }
    }

    public void CompleteMap()
    {
        UpdateShadowOption();
   
        // Without a main camera the bloom step is skipped, but assets are still unloaded and the
        // callback still fires.
        GameObject mainCamera = Camera.main != null ? Camera.main.gameObject : null;
        if(mainCamera != null)
        {
            //bloom
            CFastBloom mBloom = Camera.main.gameObject.GetComponent<CFastBloom>();
            // The preset values are applied only when the component is first added; an existing
            // CFastBloom keeps its own settings.
            if (mBloom == null)
            {
                mBloom = Camera.main.gameObject.AddComponent<CFastBloom>();

                //하드코딩 .. 연출팀 문의 참조값
                mBloom.fastBloomShader = Shader.Find("Hidden/FastBloom");
                mBloom.threshhold = 0.068f;
                mBloom.intensity = 0.245f;
                mBloom.blurSize = 1.0f;
                mBloom.blurIterations = 1;
            }

            //Apply Setting
            SetMainCameraShaderSetting(mainCamera);
        }

        // Frees assets that are no longer referenced after the scene change.
        Resources.UnloadUnusedAssets();
      
        EndCallBack();
    }

    /// <summary>
    /// The callback is cleared before it runs, so each load fires it at most once and a load it
    /// starts keeps its own.
    /// </summary>
    public void EndCallBack()
    {
        if (m_EndCallback != null)
        {
            Action endCallback = m_EndCallback;
            m_EndCallback = null;
            endCallback();
        }
    }

    void SetMainCameraShaderSetting(GameObject GO)
    {
        // Mirrors the PP_Bloom option onto the camera's bloom; a camera without CFastBloom is left
        // as it is.
        CFastBloom pBloom = GO.GetComponent<CFastBloom>();
        if (pBloom != null)
        {
            if (Global.GameMgr.m_Option.PP_Bloom)
            {
                pBloom.enabled = true;
            }
            else
            {
                pBloom.enabled = false;
            }
        }
    }

    /// <summary>
    /// 로그인 씬을 로딩
    /// 영웅 실시간 미리보기때 호출구조가 씬로딩 -> 로그인 -> 로비 구조로 되어있는것 때문에 강제로 로그인 씬을 호출
    /// </summary>
    public void LoadLoginScene()
    {
        // Unlike the EMAP overload, this path neither clears BGM, replaces the end callback nor
        // opens the loading window.
        LoadingFieldID = EMAP.STARTING;
        StopCoroutine("Coroutine_LoadLoginScene");
        // The scene name passed on is the enum name STARTING.
        StartCoroutine("Coroutine_LoadLoginScene", LoadingFieldID.ToString());        
    }

    IEnumerator Coroutine_LoadLoginScene(string SceneName)
    {
        Global.IsLoading = true;
        Global.GameMgr.StartLoadLevel(isViewLoadingWindow);
        Global.WindowMgr.StartLoadLevel();
        Global.SoundAction.Enable(false);


        yield return SceneManager.LoadSceneAsync("loading");
        // Co_LoadScene starts as its own coroutine, so this one ends without waiting for it, and a
        // later StopCoroutine on this coroutine's name does not stop it.
        StartCoroutine("Co_LoadScene", SceneName);
    }

}
