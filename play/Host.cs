using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does for the scripts what the engine's host does: loads the first scene, runs frames between
/// commands, and turns typed commands into input.
/// </summary>
public static class Host
{
    public const string Help = "commands: click NAME [N] | press NAME | release NAME | key K | hold K | up K | type NAME TEXT | wait SECONDS | load SCENE | screen | quit";

    /// <summary>
    /// Starts a new run from the loading scene, with an empty world.
    /// </summary>
    public static void Start()
    {
        EngineLoop.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        EngineLoop.Frame();
    }

    public static bool Finished { get { return EngineLoop.QuitRequested; } }

    /// <summary>
    /// Runs one command and returns what it prints; input commands are followed by one frame.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "screen":
                return Screen();
            case "quit":
                EngineLoop.QuitRequested = true;
                return "";
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "wait takes seconds";
                EngineLoop.Run(seconds);
                return "";
            case "load":
                if (int.TryParse(arg, out int index)) SceneManager.LoadScene(index);
                else if (SceneManager.IndexOf(arg) >= 0) SceneManager.LoadScene(arg);
                else return "no scene " + arg;
                break;
            case "click":
                int n = words.Length > 2 && int.TryParse(words[2], out int nth) ? nth : 1;
                Button button = Active<Button>(arg).Skip(n - 1).FirstOrDefault();
                if (button == null) return "no button " + arg;
                button.OnPointerClick(new PointerEventData());
                break;
            case "press":
            case "release":
                var target = Active<MonoBehaviour>(arg).Where(m => m is IPointerDownHandler).FirstOrDefault();
                if (target == null) return "nothing to press at " + arg;
                if (words[0] == "press") ((IPointerDownHandler)target).OnPointerDown(new PointerEventData());
                else ((IPointerUpHandler)target).OnPointerUp(new PointerEventData());
                break;
            case "key":
            case "hold":
            case "up":
                if (!Enum.TryParse(arg, true, out KeyCode key)) return "no key " + arg;
                if (words[0] == "up") Input.Release(key);
                else Input.Press(key);
                if (words[0] == "key")
                {
                    EngineLoop.Frame();
                    Input.Release(key);
                }
                break;
            case "type":
                InputField field = Active<InputField>(arg).FirstOrDefault();
                if (field == null) return "no input field " + arg;
                string text = words.Length > 2 ? line.Trim().Substring(line.Trim().IndexOf(arg, StringComparison.Ordinal) + arg.Length).Trim() : "";
                field.text = text;
                field.onEndEdit.Invoke(text);
                break;
            default:
                return "unknown command " + words[0] + "\n" + Help;
        }
        EngineLoop.Frame();
        return "";
    }

    static System.Collections.Generic.IEnumerable<T> Active<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.name == name);
    }

    /// <summary>
    /// What a player would see: the UI, the banner, the camera and, in a level, the runners.
    /// </summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        GameObject ui = GameObject.Find("UI");
        if (ui != null) Describe(ui.transform, 0, sb);
        sb.AppendLine("banner: " + (VELMENEX.ADS.Api.BannerShown ? "shown at " + VELMENEX.ADS.Api.BannerPlace : "none"));
        CinemachineVirtualCamera cam = CinemachineVirtualCamera.Live();
        if (cam != null) sb.AppendLine("camera: " + cam.name + " on " + (cam.m_Follow == null ? "nothing" : cam.m_Follow.root.name));
        else if (GameManager.instance != null) sb.AppendLine("camera: not tracking");
        GameManager gm = GameManager.instance;
        if (gm != null)
        {
            sb.AppendLine("level " + GameDate.CurrentLevel + " (" + gm.levelType + "): " + gm.gameState + (gm.playerWon ? ", player won" : ""));
            foreach (CharacterController runner in UnityEngine.Object.FindObjectsOfType<CharacterController>())
            {
                sb.AppendLine("  " + runner.name + " " + (runner.CharaterProgress * 100).ToString("F0") + "%" + (runner.anim.enabled ? "" : " down"));
            }
        }
        return sb.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var parts = new StringBuilder(new string(' ', depth * 2) + t.name);
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Text text) parts.Append(" \"" + text.text + "\"");
            if (c is InputField field) parts.Append(" [" + field.text + "]");
            if (c is Image image && image.sprite != null) parts.Append(" <" + image.sprite.name + ">");
            if (c is Button) parts.Append(" (button)");
        }
        sb.AppendLine(parts.ToString());
        foreach (Transform child in t) Describe(child, depth + 1, sb);
    }
}
