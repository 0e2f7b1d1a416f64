using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The example host: registers the game's scenes, starts Splash as the built game does and plays
/// the commands read from the file named on the command line, or else from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene("Splash");
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        for (string line; (line = input.ReadLine()) != null;) Commands.Run(line);
    }
}

/// <summary>
/// One command a line: wait, click, set, key and show; '#' starts a comment.
/// </summary>
public static class Commands
{
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void Run(string line)
    {
        // Everything after the first '#' is dropped, so "wait 1 # fade" runs as "wait 1"; an
        // all-comment line becomes empty and is skipped without an echo.
        line = line.Split('#')[0].Trim();
        if (line == "") return;
        Console.WriteLine("> " + line);
        try { Dispatch(line); }
        catch (FormatException) { Console.WriteLine("bad value in: " + line); }
    }

    static void Dispatch(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Looked up for every command with a second word, wait and key included; only click, set
        // and show use the result.
        var target = words.Length > 1 ? Lookup(words[1]) : null;
        if (words[0] == "wait" && words.Length == 2)
        {
            // Engine.Run rounds to whole frames of 1/60 s, so "wait 0.5" plays 30 frames and a
            // negative time plays none.
            Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
        {
            Engine.Press(key);
            Engine.Frame();
        }
        else if (words[0] != "click" && words[0] != "set" && words[0] != "show" || words.Length < 2)
        {
            // Since && binds before ||, this is reached by any other verb. It is also reached by
            // click, set or show with no object name, and by wait or key with the wrong word count
            // or an unknown key name.
            Console.WriteLine("unknown command: " + line);
        }
        else if (target == null)
        {
            Console.WriteLine("no object " + words[1]);
        }
        else if (words[0] == "show")
        {
            Show(target);
        }
        else
        {
            // The third word is Component.member, e.g. "FPSGun.Shoot" gives ["FPSGun", "Shoot"];
            // anything but exactly two parts matches no component, and the first component of a
            // matching type wins.
            var parts = words.Length > 2 ? words[2].Split('.') : new string[0];
            var component = target.GetComponents<Component>().FirstOrDefault(c => parts.Length == 2 && c.GetType().Name == parts[0]);
            if (component == null)
                Console.WriteLine("no component " + (parts.Length > 0 ? parts[0] : "") + " on " + words[1]);
            else if (words[0] == "click")
                Click(component, parts[1], words.Skip(3).Select(int.Parse).Cast<object>().ToArray());
            else if (words.Length == 4)
                Set(component, parts[1], words[3]);
            else
                Console.WriteLine("set needs a value");
        }
    }

    // An object as GameObject.Find names it, or by its path, active or not.
    public static GameObject Lookup(string name) =>
        GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => ("/" + PathOf(o)).EndsWith("/" + name));

    /// <summary>
    /// Names are joined root first, e.g. Player/FirstPersonCharacter/Hand; Lookup prefixes '/', so
    /// "Hand" matches that path but a name ending in "MyHand" does not.
    /// </summary>
    static string PathOf(GameObject o) => o.transform.parent == null ? o.name : PathOf(o.transform.parent.gameObject) + "/" + o.name;

    static void Click(Component component, string name, object[] args)
    {
        // Only public methods are searched, by name and argument count. The extra words become int
        // arguments, so "click Gun FPSGun.M 3" calls the first public M with one parameter,
        // passing 3.
        var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
        if (method == null) Console.WriteLine("no handler " + name);
        else method.Invoke(component, args);
    }

    static void Set(Component component, string name, string text)
    {
        // A field wins over a property of the same name; both searches include non-public instance
        // members.
        var field = component.GetType().GetField(name, Members);
        var property = component.GetType().GetProperty(name, Members);
        var type = field?.FieldType ?? property?.PropertyType;
        if (type == null) { Console.WriteLine("no field " + name); return; }
        // Vector3 takes x,y,z, e.g. "1,0,2.5". Other types go through Convert.ChangeType, so an
        // int takes "14" and a bool "true".
        object value;
        if (type == typeof(Vector3))
        {
            var n = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            value = new Vector3(n[0], n[1], n[2]);
        }
        else value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        if (field != null) field.SetValue(component, value);
        else property.SetValue(component, value);
    }

    static void Show(GameObject target)
    {
        Console.WriteLine($"{PathOf(target)}: active {target.activeInHierarchy}, position {target.transform.position}");
        foreach (var c in target.GetComponents<Component>())
        {
            // Lists public instance fields, then public properties not declared on Component or
            // UnityEngine.Object, skipping indexers because they need arguments.
            var values = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + " = " + Text(f.GetValue(c)))
                .Concat(c.GetType().GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)
                    && p.GetIndexParameters().Length == 0).Select(p => p.Name + " = " + Text(p.GetValue(c))));
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", values)}");
        }
    }

    /// <summary>
    /// Arrays print element by element, nested ones recursively, e.g. "[1, 2]"; null prints as
    /// null.
    /// </summary>
    static string Text(object value) => value is Array a ? "[" + string.Join(", ", a.Cast<object>().Select(Text)) + "]" : value?.ToString() ?? "null";
}
