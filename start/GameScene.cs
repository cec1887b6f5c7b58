using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// What the game's first Unity scene holds, and the typed commands that drive it.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Builds the scene in the current world: camera, event system, entrance, the UI root with
    /// LoginRoot and its login screen, IdiomRoot, and Game3D with its layers; then runs the first
    /// frame, which starts them.
    /// </summary>
    public static void Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("GameEntrance").AddComponent<GameEntrance>();

        GameObject ui = new GameObject("UIRoot");
        ui.AddComponent<Canvas>();
        ui.AddComponent<UIManager>();
        GameObject login = new GameObject("LoginRoot");
        login.transform.SetParent(ui.transform, false);
        login.AddComponent<LoginRoot>();
        GameObject screen = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(UIDefine.PrefabFolder + UIDefine.Name.Login), login.transform);
        screen.name = UIDefine.Name.Login;
        new GameObject("IdiomRoot").AddComponent<IdiomRoot>();

        GameObject game = new GameObject("Game3D");
        Transform board = Layer(game.transform, "Root");
        Transform bricks = Layer(board, "Bricks");
        Transform bubbles = Layer(board, "Bubbles");
        Transform frames = Layer(board, "Frames");
        Transform effects = Layer(board, "Effects");
        Layer(game.transform, "Mask").gameObject.SetActive(false);
        Layer(game.transform, "Bg").gameObject.AddComponent<SpriteRenderer>();
        GameController controller = game.AddComponent<GameController>();
        controller.root = board;
        controller.BricksLayer = bricks;
        controller.BubblesLayer = bubbles;
        controller.FramesLayer = frames;
        controller.EffectsLayer = effects;
        Engine.Step();
    }

    /// <summary>
    /// Runs one typed command (wait, tap, click, show, open, event) and returns what it prints.
    /// </summary>
    public static string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return "";
            case "tap":
                Engine.Press(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
                Engine.Step();
                return "";
            case "click":
                EventTriggerListener listener = Find(rest)?.GetComponent<EventTriggerListener>();
                if (listener == null)
                {
                    return "no button at " + rest;
                }
                listener.Click();
                Engine.Step();
                return "";
            case "show":
                return Show(rest);
            case "open":
                Singleton<UISignalManager>.Instance.OpenUISignal.Dispatch(new OpenUICommand.CommandParam
                {
                    UIName = words[1],
                    ShowParams = words.Length > 2 ? words.Skip(2).Select(w => (object)int.Parse(w)).ToArray() : null
                });
                Engine.Step();
                return "";
            case "event":
                if (!Enum.TryParse(words[1], out EventName eventName))
                {
                    return "unknown event: " + words[1];
                }
                ArrayList args = words.Length > 2 ? new ArrayList(words.Skip(2).Select(ParseArg).ToArray()) : null;
                Singleton<EventRouterSingle>.Instance.Trigger(eventName, args);
                Engine.Step();
                return "";
            default:
                return "unknown command: " + words[0];
        }
    }

    /// <summary>
    /// The scene node at a path whose first part names a root object ("UIRoot/LoginRoot/Login").
    /// </summary>
    public static Transform Find(string path)
    {
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = Engine.Roots.FirstOrDefault(r => r != null && r.name == parts[0]);
        if (root == null)
        {
            return null;
        }
        return parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
    }

    /// <summary>
    /// An argument as int, bool, a GodSkillEffect name, int[] or bool[] (comma separated), else the
    /// word itself.
    /// </summary>
    private static object ParseArg(string word)
    {
        if (int.TryParse(word, out int number))
        {
            return number;
        }
        if (bool.TryParse(word, out bool flag))
        {
            return flag;
        }
        if (Enum.TryParse(word, out GodSkillEffect skill))
        {
            return skill;
        }
        string[] items = word.Split(',');
        if (items.Length > 1 && items.All(i => int.TryParse(i, out _)))
        {
            return items.Select(int.Parse).ToArray();
        }
        if (items.Length > 1 && items.All(i => bool.TryParse(i, out _)))
        {
            return items.Select(bool.Parse).ToArray();
        }
        return word;
    }

    private static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        if (path.Length == 0)
        {
            foreach (GameObject root in Engine.Roots.Where(r => r != null).ToArray())
            {
                Print(root.transform, 0, text);
            }
        }
        else
        {
            Transform node = Find(path);
            if (node == null)
            {
                return "nothing at " + path;
            }
            Print(node, 0, text);
        }
        return text.ToString().TrimEnd('\n');
    }

    /// <summary>
    /// One line per node: name, [inactive], its text, sprite and Spine animation.
    /// </summary>
    private static void Print(Transform node, int depth, StringBuilder text)
    {
        text.Append(' ', depth * 2).Append(node.name);
        if (!node.gameObject.activeSelf)
        {
            text.Append(" [inactive]");
        }
        Text label = node.GetComponent<Text>();
        if (label != null)
        {
            text.Append(" text=\"").Append(label.text).Append('"');
        }
        Image image = node.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            text.Append(" sprite=").Append(image.sprite.name);
        }
        SpriteRenderer sprite = node.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null)
        {
            text.Append(" sprite=").Append(sprite.sprite.name);
        }
        SkeletonAnimation skeleton = node.GetComponent<SkeletonAnimation>();
        if (skeleton != null && skeleton.state.GetCurrent(0) != null)
        {
            text.Append(" anim=").Append(skeleton.state.GetCurrent(0));
        }
        text.Append('\n');
        foreach (Transform child in node)
        {
            Print(child, depth + 1, text);
        }
    }

    private static Transform Layer(Transform parent, string name)
    {
        Transform layer = new GameObject(name).transform;
        layer.SetParent(parent, false);
        return layer;
    }
}
