/*
 * Drives the emulated engine from text commands, one per line. execute splits a line into words,
 * runs the matching command and advances the frames it needs, printing errors instead of throwing
 * and announcing scene changes. tap and drag imitate touch input through Button, Toggle and
 * EventTrigger. call and set reach component members by reflection, with convert turning the
 * command's text into the member's type. show prints either the active hierarchy or one object's
 * components, using format for values.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays the engine's part: runs frames, delivers the player's taps and prints what the screen shows.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame is 0.02 s, so one second of wait runs 50 frames.
    /// </summary>
    public const float frameTime = 0.02f;

    public static void start()
    {
        // Scenes must be registered before the first scene name can be loaded.
        Scenes.register();
        execute("scene " + PrefsConstants.MAIN_MENU_SCENE_NAME);
    }

    public static void execute(string line)
    {
        // Repeated spaces give no empty words, and a blank line does nothing. A command with too
        // few words fails with an index error, which the catch below prints.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The scene name and first object are noted before the command, so changes it causes can
        // be detected afterwards.
        string scene = SceneManager.GetActiveScene().name;
        GameObject first = Engine.objects.FirstOrDefault();
        try
        {
            switch (words[0])
            {
                // tap and drag reach only active objects, while call and set use find and so also
                // reach inactive ones. Commands that act on the game run one frame afterwards;
                // set, pref, show and prefs run none.
                case "tap": tap(findActive(words[1])); wait(frameTime); break;
                case "drag": drag(findActive(words[1])); wait(frameTime); break;
                case "call": call(find(words[1]), words[2], words.Length > 3 ? words[3] : null); wait(frameTime); break;
                case "key": Engine.pressKey(Enum.Parse<KeyCode>(words[1])); wait(frameTime); break;
                // Numbers are parsed with the invariant culture, so decimals use a dot, e.g. axis
                // Horizontal 0.5.
                case "axis": CrossPlatformInputManager.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture)); wait(frameTime); break;
                case "wait": wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "set": set(find(words[1]), words[2], words[3]); break;
                case "scene": SceneManager.LoadScene(words[1]); wait(frameTime); break;
                case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2], CultureInfo.InvariantCulture)); break;
                case "show": if (words.Length > 1) showComponents(find(words[1])); else showScreen(); break;
                case "prefs": foreach (var pref in PlayerPrefs.values) Console.WriteLine(pref.Key + " = " + pref.Value); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps the invoked method's exception; unwrapping it prints the method's
            // own error type and message.
            if (e is TargetInvocationException) e = e.InnerException;
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        // A loaded scene starts before the next input reaches it, as in Unity.
        if (Engine.objects.FirstOrDefault() != first) wait(frameTime);
        // This is printed after the extra frame, so a load completed in that frame is reported
        // too.
        if (SceneManager.GetActiveScene().name != scene) Console.WriteLine("-- scene " + SceneManager.GetActiveScene().name);
    }

    public static void wait(float seconds)
    {
        // Rounds to whole frames with a minimum of one: wait 1 runs 50 frames, and wait 0 still
        // runs one.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / frameTime)); i++) Engine.frame(frameTime);
    }

    static GameObject find(string name)
    {
        // GameObject.Find sees only active objects; the fallback searches every engine object by
        // name, including deactivated ones such as the wave templates.
        GameObject found = GameObject.Find(name) ?? Engine.objects.Find(g => g.name == name);
        if (found == null) throw new ArgumentException("no object " + name);
        return found;
    }

    static GameObject findActive(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) throw new ArgumentException("no active object " + name);
        return found;
    }

    /// <summary>The tapped object becomes the selected one; a Button clicks, a Toggle flips and
    /// EventTrigger click entries run.</summary>
    public static void tap(GameObject target)
    {
        // The selection changes even when the target has no clickable component.
        EventSystem.current.SetSelectedGameObject(target);
        Button button = target.GetComponent<Button>();
        // A Button clicks and a Toggle flips only when enabled and interactable, but EventTrigger
        // click entries run either way.
        if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
        Toggle toggle = target.GetComponent<Toggle>();
        if (toggle != null && toggle.enabled && toggle.interactable) toggle.isOn = !toggle.isOn;
        runTriggers(target, EventTriggerType.PointerClick);
    }

    public static void drag(GameObject target)
    {
        // Both drag phases fire in order, so a BeginDrag hint and a Drag hint each respond to one
        // drag command.
        runTriggers(target, EventTriggerType.BeginDrag);
        runTriggers(target, EventTriggerType.Drag);
    }

    static void runTriggers(GameObject target, EventTriggerType type)
    {
        // The entries are copied first, so a callback that edits the trigger list doesn't disturb
        // the loop.
        foreach (EventTrigger trigger in target.GetComponents<EventTrigger>())
            foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
                if (entry.eventID == type) entry.callback.Invoke(new BaseEventData(EventSystem.current));
    }

    static void call(GameObject target, string methodName, string argument)
    {
        // The optional argument sets the parameter count. The first component with a public method
        // of that name and count wins, and later components are not tried.
        int count = argument == null ? 0 : 1;
        foreach (Component c in target.GetComponents<Component>())
        {
            MethodInfo method = c.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == count);
            if (method == null) continue;
            object[] arguments = count == 0 ? null : new[] { convert(argument, method.GetParameters()[0].ParameterType) };
            object result = method.Invoke(c, arguments);
            // Only non-void results are printed, formatted by format.
            if (method.ReturnType != typeof(void)) Console.WriteLine(format(result));
            return;
        }
        throw new ArgumentException("no method " + methodName + " on " + target.name);
    }

    static void set(GameObject target, string memberName, string value)
    {
        foreach (Component c in target.GetComponents<Component>())
        {
            // Public fields or properties only. Components without the member are skipped, and
            // only the first one that has it is changed.
            MemberInfo member = c.GetType().GetMember(memberName).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            if (member is FieldInfo field) field.SetValue(c, convert(value, field.FieldType));
            else if (member is PropertyInfo property) property.SetValue(c, convert(value, property.PropertyType));
            else continue;
            return;
        }
        throw new ArgumentException("no member " + memberName + " on " + target.name);
    }

    static object convert(string value, Type type)
    {
        // Text becomes a value as follows: enums by member name, GameObject and Transform by
        // object name through find, Vector2 as x,y such as 1.5,2, and anything else through
        // Convert.ChangeType in the invariant culture.
        if (type.IsEnum) return Enum.Parse(type, value);
        if (type == typeof(GameObject)) return find(value);
        if (type == typeof(Transform)) return find(value).transform;
        if (type == typeof(Vector2))
        {
            float[] xy = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Vector2(xy[0], xy[1]);
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static string format(object value)
    {
        // Unity objects print their name, and a destroyed one tests false and prints null.
        // Dictionaries and arrays are formatted element by element, recursively.
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        if (value is System.Collections.IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + format(d[k]))) + "}";
        if (value is Array a) return "[" + string.Join(", ", a.Cast<object>().Select(format)) + "]";
        return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The active objects with their texts, toggles, interactable state, shown images and
    /// playing sounds.</summary>
    static void showScreen()
    {
        // The header shows the time scale and listener volume, followed by each root object's
        // active subtree.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", volume " + AudioListener.volume.ToString(CultureInfo.InvariantCulture));
        foreach (GameObject g in Engine.objects.ToArray())
            if (g.transform.parent == null) showObject(g, 0);
    }

    static void showObject(GameObject g, int depth)
    {
        // An inactive object hides its whole subtree.
        if (!g.activeInHierarchy) return;
        string line = new string(' ', 2 * depth) + g.name;
        foreach (Text text in g.GetComponents<Text>()) line += " \"" + text.text.Replace("\n", "\\n") + "\"";
        foreach (Toggle toggle in g.GetComponents<Toggle>()) line += toggle.isOn ? " [on]" : " [off]";
        foreach (Selectable selectable in g.GetComponents<Selectable>()) if (!selectable.interactable) line += " (not interactable)";
        foreach (Image image in g.GetComponents<Image>())
            if (image.enabled) line += " [image" + (image.color.r < 1 || image.color.a < 1 ? " " + image.color : "") + "]";
        foreach (AudioSource audio in g.GetComponents<AudioSource>()) if (audio.isPlaying) line += " (playing)";
        Console.WriteLine(line);
        for (int i = 0; i < g.transform.childCount; i++) showObject(g.transform.GetChild(i).gameObject, depth + 1);
    }

    /// <summary>The public fields and properties of the object's components.</summary>
    static void showComponents(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Transform) continue;
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
            // DeclaredOnly limits the listing to members of the component's own class and leaves
            // out inherited ones.
            foreach (MemberInfo member in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => m is FieldInfo || m is PropertyInfo))
            {
                string value;
                try { value = format(member is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)member).GetValue(c)); }
                catch (Exception e) { value = "(" + (e.InnerException ?? e).GetType().Name + ")"; }
                Console.WriteLine("    " + member.Name + " = " + value);
            }
        }
    }
}
