// The example host: builds the scene, plays the commands read from standard input, one a line, and
// after each prints the visible UI texts. End of input quits through Application.Quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var scene = Scene.Load();
        string line;
        // Engine.quit is checked before each read, so a command that quits the engine ends the
        // loop without waiting for more input; a null from ReadLine means input has ended.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines and lines starting with "#" are skipped, so they are neither echoed nor
            // followed by a screen print.
            if (line.Trim() == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Execute(scene, line);
            foreach (var text in scene.Screen()) Console.WriteLine("  " + text);
        }
        Application.Quit();
    }

    /// <summary>One command: wait SECONDS, type TEXT, click NAME, drag DX DY, hold KEY SECONDS.</summary>
    public static void Execute(Scene scene, string line)
    {
        // Splitting with a count of 2 keeps the whole rest of the line as arg, so "type hello
        // world" types "hello world". The args array splits that rest again on spaces for drag and
        // hold.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(arg));
                break;
            case "type":
                // Typing goes to the field last picked by a click by name, or else to the first
                // input field found.
                var field = scene.focused != null ? scene.focused : Engine.Components<UnityEngine.UI.InputField>().FirstOrDefault();
                if (field == null) { Console.WriteLine("(no input field on screen)"); break; }
                field.text = arg;
                field.onEndEdit.Invoke(arg);
                Engine.Frame();
                break;
            case "click":
                Click(scene, arg);
                Engine.Frame();
                break;
            case "drag":
                // For example, "drag 3 -2" drags by the vector (3, -2).
                Input.Drag(new Vector2(Number(args[0]), Number(args[1])));
                Engine.Frame();
                break;
            case "hold":
                var key = Input.KeyByName(args[0]);
                Input.Press(key);
                // Without a seconds argument, the key is held for one fixed time step.
                Engine.Run(args.Length > 1 ? Number(args[1]) : Time.fixedDeltaTime);
                Input.Release(key);
                break;
            default:
                Console.WriteLine("(unknown command: " + words[0] + ")");
                break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Click(Scene scene, string name)
    {
        // Names are tried in order: scene buttons first, then input fields (a match gives the
        // field focus for later type commands), then the handler methods.
        if (scene.buttons.TryGetValue(name, out var button))
        {
            if (button.button.activeInHierarchy) button.handler();
            else Console.WriteLine("(" + button.button.name + " is not on screen)");
            return;
        }
        var field = Engine.Components<UnityEngine.UI.InputField>().FirstOrDefault(f => f.name == name);
        if (field != null) { scene.focused = field; return; }
        // The ad manager's and the SDK demo's public handlers, called by name as a Unity button's OnClick does.
        foreach (Component handler in new Component[] { scene.ads, scene.sdkDemo })
        {
            // Type.EmptyTypes limits the match to an overload that takes no parameters.
            var method = handler.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
            if (method != null && method.ReturnType == typeof(void)) { method.Invoke(handler, null); return; }
        }
        Console.WriteLine("(no button " + name + ")");
    }
}
