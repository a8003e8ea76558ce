// The host example: it does for a player what Unity does for the game's scripts. It boots the first
// scene, runs frames, reads typed commands (one a line) and lays out each scene when it loads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Boot();
        string line;
        // The loop reads one command a line until input ends or a quit is requested.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Execute(line.Trim());
        }
        EngineLoop.Shutdown();
    }

    public static void Boot()
    {
        // Invariant culture keeps number parsing in commands the same on every machine; "0.5"
        // always parses as one half.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // The handler is subscribed before BootScene.Lay, so every scene loaded later is laid out
        // by Scenes.Lay.
        SceneManager.sceneLoaded += (scene, mode) => Scenes.Lay(scene.name);
        BootScene.Lay();
    }

    public static void Execute(string line)
    {
        // Blank lines and lines starting with # are skipped without being echoed.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        Console.WriteLine("> " + line);
        // Repeated spaces collapse, and words[0] is the command. A missing argument throws
        // IndexOutOfRangeException, which the catch below prints.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "run":
                    // Without a count the command runs one frame; "run 60" runs up to 60.
                    Run(words.Length > 1 ? int.Parse(words[1]) : 1);
                    break;
                case "call":
                    // Calls named purchaseSucceeded or purchaseFailed are refused whatever the
                    // target.
                    if (words[2] == "purchaseSucceeded" || words[2] == "purchaseFailed") { Console.WriteLine("refused: only the billing store answers a purchase"); break; }
                    Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                    break;
                case "type":
                    // The remaining words are joined with single spaces, so repeated spaces in the
                    // typed text collapse to one.
                    Type(Find(words[1]), words[2], string.Join(" ", words.Skip(3)));
                    break;
                case "show":
                    // With no argument, show lists every active root.
                    Show(words.Length > 1 ? Find(words[1]).gameObject : null);
                    break;
                case "scene":
                    Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
                    break;
                case "pause":
                    EngineLoop.Pause(true);
                    break;
                case "resume":
                    EngineLoop.Pause(false);
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps an exception thrown inside the invoked method in
            // TargetInvocationException; printing the inner one shows the method's own error.
            Console.WriteLine("command failed: " + (e is TargetInvocationException ? e.InnerException : e));
        }
    }

    static void Run(int frames)
    {
        // The loop stops early if a frame requests a quit.
        for (int i = 0; i < frames && !EngineLoop.QuitRequested; i++)
        {
            EngineLoop.RunFrame();
        }
    }

    static Component Find(string name)
    {
        // "Name#n" picks the nth object found, counting from 1; a plain name picks the first. For
        // example, "UILogin#2" picks the second UILogin.
        string[] parts = name.Split('#');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        // Types are looked up by simple name in the game's assembly and UnityEngine's. First
        // throws if no Component type matches, and Execute reports it.
        System.Type type = new[] { typeof(GameController).Assembly, typeof(UnityEngine.Object).Assembly }
            .SelectMany(a => a.GetTypes()).First(t => t.Name == parts[0] && typeof(Component).IsAssignableFrom(t));
        UnityEngine.Object[] found = UnityEngine.Object.FindObjectsOfType(type);
        // Asking for a higher n than the number of objects found throws instead of indexing past
        // the end.
        if (found.Length < n)
        {
            throw new ArgumentException("no active " + name);
        }
        return (Component)found[n - 1];
    }

    static void Call(Component target, string methodName, string[] args)
    {
        MethodInfo method = null;
        // The search walks from the runtime type up the base chain, one declared level at a time,
        // so the most derived match wins. Overloads are told apart only by argument count.
        for (System.Type t = target.GetType(); t != null && method == null; t = t.BaseType)
        {
            method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        }
        if (method == null)
        {
            throw new ArgumentException(target.GetType().Name + " has no method " + methodName + " with " + args.Length + " arguments");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[args.Length];
        for (int i = 0; i < args.Length; i++)
        {
            System.Type type = parameters[i].ParameterType;
            // Enums are parsed by member name; everything else goes through Convert.ChangeType
            // with invariant culture, so "2.5" becomes the float 2.5.
            values[i] = type.IsEnum ? Enum.Parse(type, args[i]) : Convert.ChangeType(args[i], type, CultureInfo.InvariantCulture);
        }
        object result = method.Invoke(target, values);
        if (result != null)
        {
            // Nothing is printed for a void method or for a null return.
            Console.WriteLine("returned: " + result);
        }
    }

    static void Type(Component target, string fieldName, string text)
    {
        FieldInfo field = null;
        for (System.Type t = target.GetType(); t != null && field == null; t = t.BaseType)
        {
            // The field search walks up the base chain in the same way as Call. If no field is
            // found, GetValue throws; a field that is not an InputField fails the cast. Execute
            // reports either error.
            field = t.GetField(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        }
        ((InputField)field.GetValue(target)).text = text;
    }

    static void Show(GameObject root)
    {
        // With no root given, only roots active in the hierarchy are listed.
        IEnumerable<GameObject> roots = root == null ? EngineLoop.Roots.Where(g => g.activeInHierarchy) : new[] { root };
        foreach (GameObject go in roots)
        {
            foreach (Text text in go.GetComponentsInChildren<Text>())
            {
                // Disabled or empty texts are skipped, and newlines print as " | " so each text
                // stays on one line.
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                {
                    Console.WriteLine(Path(text.transform) + ": " + text.text.Replace("\n", " | "));
                }
            }
        }
        // An active Dialog is printed after the roots, unless it was the root just shown. That
        // check also ends the nested call, whose root is the Dialog itself.
        if (Dialog.Instance != null && Dialog.Instance.isActiveAndEnabled && (root == null || root != Dialog.Instance.gameObject))
        {
            Show(Dialog.Instance.gameObject);
        }
    }

    static string Path(Transform t)
    {
        // The path is built from the top down, for example "Login/UILogin/LoginButton/Text".
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
