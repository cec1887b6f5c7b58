using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using com.bribevex.Common;
using com.bribevex.Context;
using com.bribevex.Context.Event;
using com.bribevex.Context.Game.Idiom;
using com.bribevex.Context.Game.Login;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;
using com.bribevex.SDK.UI;
using Newtonsoft.Json;
using Spine.Unity;
using strange.extensions.signal.impl;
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
    /// Runs one typed command (wait, tap, click, show, open, event, call, signal) and returns what
    /// it prints.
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
            case "call":
                bool hasPath = words[1].Contains('/') || !words[1].Contains('.');
                return Call(hasPath ? words[1] : null, words[hasPath ? 2 : 1], words.Skip(hasPath ? 3 : 2).ToArray());
            case "signal":
                object signal = FindSignal(words[1]);
                if (signal == null)
                {
                    return "unknown signal: " + words[1];
                }
                return Invoke(signal, signal.GetType(), "Dispatch", words.Skip(2).ToArray());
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

    /// <summary>
    /// Calls TYPE.METHOD on the component of that type at a scene path, or without a path on the
    /// class's singleton (its own static Instance, else Singleton&lt;T&gt;).
    /// </summary>
    private static string Call(string path, string typeAndMethod, string[] args)
    {
        string[] parts = typeAndMethod.Split('.');
        Type type = typeof(GameEntrance).Assembly.GetTypes().FirstOrDefault(t => t.Name == parts[0]);
        if (type == null || parts.Length != 2)
        {
            return "unknown type or method: " + typeAndMethod;
        }
        object target;
        if (path != null)
        {
            target = Find(path)?.GetComponent(type);
            if (target == null)
            {
                return "no " + type.Name + " at " + path;
            }
        }
        else
        {
            target = SingletonOf(type);
        }
        return Invoke(target, type, parts[1], args);
    }

    /// <summary>
    /// The class's singleton: the static Instance it or a base class declares, else
    /// Singleton&lt;T&gt;'s; null for a class that can have neither.
    /// </summary>
    private static object SingletonOf(Type type)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            PropertyInfo own = t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (own != null && type.IsAssignableFrom(own.PropertyType))
            {
                return own.GetValue(null);
            }
        }
        if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
        {
            return null;
        }
        return typeof(Singleton<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
    }

    /// <summary>
    /// Calls the first public overload of that name whose parameters the words convert to (the
    /// missing ones optional), runs a frame and prints what it returns as JSON.
    /// </summary>
    private static string Invoke(object target, Type type, string name, string[] args)
    {
        MethodInfo[] methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == name).ToArray();
        foreach (MethodInfo method in methods)
        {
            ParameterInfo[] parameters = method.GetParameters();
            if (args.Length > parameters.Length || parameters.Skip(args.Length).Any(p => !p.IsOptional) || target == null && !method.IsStatic)
            {
                continue;
            }
            object[] values = parameters.Select((p, i) => i < args.Length ? ConvertArg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            if (values.Contains(NoValue))
            {
                continue;
            }
            try
            {
                object result = method.Invoke(method.IsStatic ? null : target, values);
                Engine.Step();
                return method.ReturnType == typeof(void) ? "" : JsonConvert.SerializeObject(result);
            }
            catch (Exception e)
            {
                // As the engine does with a script's exception: one line, then the next command.
                Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                return cause.GetType().Name + ": " + cause.Message;
            }
        }
        return (methods.Length == 0 ? "unknown method: " : "no overload fits: ") + type.Name + "." + name + " " + string.Join(" ", args);
    }

    private static readonly object NoValue = new object();

    /// <summary>
    /// A word as a value of that type: int, float, bool, enum name, string, or an array or list
    /// of them separated by commas; NoValue when it is none.
    /// </summary>
    private static object ConvertArg(string word, Type type)
    {
        if (type == typeof(string))
        {
            return word;
        }
        if (type == typeof(int))
        {
            return int.TryParse(word, out int number) ? number : NoValue;
        }
        if (type == typeof(float))
        {
            return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float real) ? real : NoValue;
        }
        if (type == typeof(bool))
        {
            return bool.TryParse(word, out bool flag) ? flag : NoValue;
        }
        if (type.IsEnum)
        {
            return Enum.TryParse(type, word, out object named) ? named : NoValue;
        }
        Type item = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>) ? type.GetGenericArguments()[0] : null;
        if (item == null)
        {
            return NoValue;
        }
        object[] items = word.Split(',').Select(w => ConvertArg(w, item)).ToArray();
        if (items.Contains(NoValue))
        {
            return NoValue;
        }
        Array values = Array.CreateInstance(item, items.Length);
        Array.Copy(items, values, items.Length);
        return type.IsArray ? values : Activator.CreateInstance(type, values);
    }

    /// <summary>
    /// The signal of that name in the login, idiom or UI signal manager or in one of their sets.
    /// </summary>
    private static object FindSignal(string name)
    {
        object[] managers = { Singleton<LoginSignalManager>.Instance, Singleton<IdiomSignalManager>.Instance, Singleton<UISignalManager>.Instance };
        foreach (object manager in managers)
        {
            foreach (FieldInfo field in manager.GetType().GetFields())
            {
                object value = field.GetValue(manager);
                if (value is BaseSignal)
                {
                    if (field.Name == name)
                    {
                        return value;
                    }
                }
                else if (field.FieldType.GetField(name)?.GetValue(value) is BaseSignal signal)
                {
                    return signal;
                }
            }
        }
        return null;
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
    /// One line per node: name, [inactive], its text, sprite, the sorting layer and order of its own
    /// canvas or of its mesh or sprite renderer, Spine or legacy animation playing and its rotation.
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
        Canvas canvas = node.GetComponent<Canvas>();
        if (canvas != null && canvas.overrideSorting)
        {
            text.Append(" sorting=").Append(canvas.sortingLayerName).Append(' ').Append(canvas.sortingOrder);
        }
        Renderer renderer = node.GetComponent<Renderer>();
        if (renderer is MeshRenderer || renderer is SpriteRenderer)
        {
            text.Append(" sorting=").Append(renderer.sortingLayerName).Append(' ').Append(renderer.sortingOrder);
        }
        Animation animation = node.GetComponent<Animation>();
        if (animation != null && animation.isPlaying)
        {
            text.Append(" anim=").Append(animation.clip.name);
        }
        if (node.localEulerAngles.z != 0)
        {
            text.Append(" rot=").Append(node.localEulerAngles.z.ToString(CultureInfo.InvariantCulture));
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
