// The host's part of the Unity player: builds the scenes that Unity would load from scene files
// (scenes are not written), turns typed commands into input, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the game only through UnityHost and the game's globals. Its own state is Quit, which
/// Program checks to stop reading commands.
/// </summary>
public class GameHost
{
    public bool Quit;

    /// <summary>
    /// Both paths are static on UnityHost, so they must be set before Boot loads UI/UIRoot, and
    /// they hold for the whole process.
    /// </summary>
    public GameHost(string resourcesFolder, string prefsFile)
    {
        UnityHost.ResourcesFolder = resourcesFolder;
        UnityHost.PrefsFile = prefsFile;
    }

    /// <summary>The boot scene: the manager object, the UI root and the login window.</summary>
    public void Boot()
    {
        // Builders are registered before any manager starts, so a later load by name finds them.
        // Only PLAY_BATTLE builds anything.
        UnityHost.RegisterScene("loading", () => { });
        UnityHost.RegisterScene("STARTING", () => { });
        UnityHost.RegisterScene("PLAY_BATTLE", BuildBoard);

        var managers = new GameObject("GameManager");
        // Components are added while the object is inactive, so activation wakes them together,
        // after all of them exist.
        managers.SetActive(false);
        managers.AddComponent<CFPS>();
        managers.AddComponent<CSoundAction>();
        managers.AddComponent<CScoreAction>();
        managers.AddComponent<CShaderManager>();
        managers.AddComponent<CPoolManager>();
        managers.AddComponent<DynamicPoolManager>();
        managers.AddComponent<CCloudServiceManager>();
        managers.AddComponent<CAnimationCurveManager>();
        managers.AddComponent<CGameControlManager>();
        managers.AddComponent<CSceneManager>();
        managers.AddComponent<CGameManager>();
        managers.SetActive(true);

        var uiRoot = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/UIRoot"));
        uiRoot.name = "UIRoot";
        // One frame runs before CompleteLoadLevel is called on the current scene, so the new
        // objects have had their first update.
        UnityHost.Step();
        // The boot scene holds the login window, as CSceneLogin adds it after a scene load.
        Global.SceneMgr.CurSceneBase.CompleteLoadLevel();
        Settle();
    }

    /// <summary>The board scene PLAY_BATTLE: a square of cells, touch area, firework, swipe detector, camera.</summary>
    static void BuildBoard()
    {
        int n = GlobalValue.MaxHorizontalLine;
        var board = new GameObject("Board");
        // The board stays inactive until CPanManager has its pans, touch area, firework and
        // detector assigned.
        board.SetActive(false);
        var camera = Child(board, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var touchArea = Child(board, "TouchArea").AddComponent<BoxCollider>();
        // Covers the whole square of n unit cells.
        touchArea.size = new Vector3(n, n, 1);
        var fireWork = Child(board, "FireWork");
        fireWork.SetActive(false);
        var pans = new CPanArray[n];
        for (int y = 0; y < n; ++y)
        {
            pans[y] = new CPanArray { pan = new CPanObject[n] };
            for (int x = 0; x < n; ++x)
            {
                var cell = Child(board, "Pan" + y + x);
                // With n = 4, cell x 0, y 0 sits at (-1.5, 1.5) and cell x 3, y 3 at (1.5, -1.5),
                // so row 0 is at the top and the square is centred.
                cell.transform.localPosition = new Vector3(x - (n - 1) / 2f, (n - 1) / 2f - y, 0);
                cell.AddComponent<MeshRenderer>().sharedMaterial = Global.ShaderManager.PanSharedMaterial;
                var deco = Child(cell, "Deco");
                // This unit box is what DetectClick's ray hits in Click mode.
                deco.AddComponent<BoxCollider>().size = Vector3.one;
                var decoControl = deco.AddComponent<CDecoControl>();
                var text = Child(deco, "Text");
                text.SetActive(false);
                decoControl.textNumber = text.AddComponent<TextMesh>();
                decoControl.textTweenPos = text.AddComponent<TweenPosition>();
                decoControl.textTweenPos.to = new Vector3(0, 0.5f, 0);
                decoControl.textTweenPos.duration = 0.5f;
                // When the number tween ends, EventDelegate calls decoControl's public OnEndTween
                // by name.
                decoControl.textTweenPos.onFinished.Add(new EventDelegate { target = decoControl, methodName = "OnEndTween" });
                var panObject = cell.AddComponent<CPanObject>();
                panObject.indexY = y;
                panObject.indexX = x;
                panObject.numTableIdx = GlobalValue.INVALID_VALUE;
                panObject.decoControl = decoControl;
                pans[y].pan[x] = panObject;
            }
        }
        var panManager = board.AddComponent<CPanManager>();
        panManager.pans = pans;
        panManager.PanMoveTime = 0.1f;
        panManager.TouchArea = touchArea;
        panManager.FireWork = fireWork.AddComponent<CParticleEffect>();
        panManager.swipeDector = Child(board, "SwipeDetector").AddComponent<SwipeDetector>();
        board.SetActive(true);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>Runs one typed command, lets the game settle and returns what the screen shows.</summary>
    public string Command(string line)
    {
        // The line splits into the command word and the rest. The rest is trimmed again below,
        // since it may keep spaces. A blank line falls to the help text.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        string note = null;
        switch (words.Length > 0 ? words[0] : "")
        {
            case "click":
                var target = Find(arg);
                // SimulateClick sends OnClick to the object, and it refuses while a UICamera
                // blocks events.
                if (target == null) note = "no active object " + arg;
                else if (!UICamera.SimulateClick(target)) note = "click blocked";
                break;
            case "swipe":
                // A zero vector doubles as the mark of an unknown direction.
                Vector3 dir = arg == "up" ? Vector3.up : arg == "down" ? Vector3.down : arg == "left" ? Vector3.left : arg == "right" ? Vector3.right : Vector3.zero;
                if (dir == Vector3.zero) { note = "swipe up|down|left|right"; break; }
                // Swipes start at the screen centre and move 200 pixels, well over the detector's
                // default minimum of 50.
                var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                Touch(start, start + dir * 200f);
                break;
            case "tap":
                var tapped = Find(arg);
                if (tapped == null || Camera.main == null) { note = "no active object " + arg; break; }
                // Press and release share one point, so Swipe mode ignores the tap and Click mode
                // raycasts through it.
                var point = Camera.main.WorldToScreenPoint(tapped.transform.position);
                Touch(point, point);
                break;
            case "key":
                if (arg != "escape") { note = "key escape"; break; }
                // One frame runs so the game reads the key in that frame.
                Input.SetKeyDown(KeyCode.Escape);
                UnityHost.Step();
                break;
            case "wait":
                // Parsing uses the invariant culture, so "0.5" parses the same everywhere. A
                // non-number throws out of Command.
                UnityHost.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "pause":
                UnityHost.Pause(true);
                break;
            case "resume":
                UnityHost.Pause(false);
                break;
            case "quit":
                UnityHost.Quit();
                Quit = true;
                return "quit";
            case "show":
                break;
            default:
                note = "commands: click <path>, swipe <dir>, tap <path>, key escape, wait <s>, pause, resume, quit, show";
                break;
        }
        // Every command except quit settles and then checks QuitRequested, so a quit from the game
        // also ends the command loop.
        Settle();
        if (UnityHost.QuitRequested)
        {
            UnityHost.Quit();
            Quit = true;
            return "quit";
        }
        return (note != null ? note + "\n" : "") + Show();
    }

    public static void Touch(Vector3 from, Vector3 to)
    {
        // The touch takes three frames: press at from, held at to, then release at to.
        // SwipeDetector measures from the press point to the release point.
        Input.SetMouse(from, true);
        UnityHost.Step();
        Input.SetMouse(to, true);
        UnityHost.Step();
        Input.SetMouse(to, false);
        UnityHost.Step();
    }

    /// <summary>Runs frames until no tween plays (at least one second, at most ten).</summary>
    public void Settle()
    {
        // t counts game time in FrameTime steps. With a FrameTime of 0.02, at least 50 frames run
        // and at most 500.
        for (float t = 0; t < 10f && !UnityHost.QuitRequested; t += UnityHost.FrameTime)
        {
            if (t >= 1f && !Playing())
                break;
            UnityHost.Step();
        }
    }

    static bool Playing()
    {
        // Any enabled UITweener counts as playing. The stub tween disables itself when it
        // finishes.
        foreach (var root in UnityHost.Roots())
            foreach (var tween in root.GetComponentsInChildren<UITweener>())
                if (tween.enabled)
                    return true;
        return false;
    }

    /// <summary>The active object whose path ends with the given path.</summary>
    public static GameObject Find(string path)
    {
        // The first match wins, in root and hierarchy order. The suffix must follow a slash, so
        // "Pan00" does not match "XPan00".
        foreach (var root in UnityHost.Roots())
            foreach (var t in root.GetComponentsInChildren<Transform>())
            {
                string full = PathOf(t, null);
                if (t.gameObject.activeInHierarchy && (full == path || full.EndsWith("/" + path)))
                    return t.gameObject;
            }
        return null;
    }

    static string PathOf(Transform t, Transform top)
    {
        // The path climbs to just below top, or to the root when top is null. Deco under Pan00
        // under Board gives "Board/Pan00/Deco", or "Pan00/Deco" with top Board.
        string path = t.name;
        while (t != top && t.parent != null && t.parent != top)
        {
            t = t.parent;
            path = t.name + "/" + path;
        }
        return path;
    }

    /// <summary>Each active window with its active labels and buttons, then the board's levels.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        foreach (var root in UnityHost.Roots())
            foreach (var window in root.GetComponentsInChildren<CWindow>())
            {
                if (!window.gameObject.activeInHierarchy)
                    continue;
                sb.AppendLine("[" + window.name + "]");
                Describe(window.transform, window.transform, sb);
            }
        if (Global.PanMgr != null)
        {
            sb.AppendLine("[board]");
            foreach (var row in Global.PanMgr.pans)
            {
                foreach (var cell in row.pan)
                {
                    var model = cell.decoControl.model;
                    string name = model != null ? model.GetComponent<DynamicPoolObject>().PrefabName : null;
                    // An empty cell prints "  .". Otherwise the prefab name loses its
                    // "deco_model_" prefix and is padded to three characters, so "deco_model_8"
                    // prints "  8".
                    sb.Append(name == null ? "  ." : name.Substring("deco_model_".Length).PadLeft(3));
                }
                sb.AppendLine();
            }
        }
        return sb.ToString();
    }

    static void Describe(Transform window, Transform t, StringBuilder sb)
    {
        var label = t.GetComponent<UILabel>();
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
            sb.AppendLine("  " + t.name + ": " + label.text.Replace("\n", " "));
        var button = t.GetComponent<UIButton>();
        if (button != null)
            sb.AppendLine("  (" + (t == window ? window.name : window.name + "/" + PathOf(t, window)) + ")" + (button.isEnabled ? "" : " off"));
        for (int i = 0; i < t.childCount; ++i)
        {
            var child = t.GetChild(i);
            // Only children that are active themselves are walked, and child windows are left to
            // their own heading.
            if (child.gameObject.activeSelf && child.GetComponent<CWindow>() == null)
                Describe(window, child, sb);
        }
    }
}
