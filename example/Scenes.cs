/*
 * Registers a builder delegate in Engine.scenes for each scene name. The main menu, weapon
 * selection and game complete names map to their builder methods. Each element of battleScenes
 * maps to a lambda that calls battle with that element's index as the mode. The private helpers
 * stack on one another, each adding one component to what the one below made: a named object,
 * optionally parented and inactive, then a Text or an Image, and on the Image a Button or Toggle
 * whose event gets the given listener.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene builders: each creates a scene's objects and components, sets their inspector values
/// and wires their buttons, as the scene file would.
/// </summary>
public static partial class Scenes
{
    public static void register()
    {
        Engine.scenes[PrefsConstants.MAIN_MENU_SCENE_NAME] = mainMenu;
        Engine.scenes[PrefsConstants.WEAPON_SELECTION_SCENE_NAME] = weaponSelection;
        Engine.scenes[PrefsConstants.GAME_COMPLETE_SCENE_NAME] = gameComplete;
        for (int i = 0; i < battleScenes.Length; i++)
        {
            // A fresh copy on each pass: a lambda that captured i itself would see its final
            // value, so with three battle scenes every delegate would call battle(3).
            int mode = i;
            Engine.scenes[battleScenes[mode]] = () => battle(mode);
        }
    }

    static GameObject make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text text(string name, GameObject parent, string value = "")
    {
        Text t = make(name, parent).AddComponent<Text>();
        t.text = value;
        return t;
    }

    static GameObject image(string name, GameObject parent, bool active = true)
    {
        GameObject g = make(name, parent, active);
        g.AddComponent<Image>();
        return g;
    }

    static GameObject button(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject g = image(name, parent, active);
        g.AddComponent<Button>().onClick.AddListener(onClick);
        return g;
    }

    static GameObject toggle(string name, GameObject parent, UnityAction<bool> onValueChanged, bool active = true)
    {
        GameObject g = image(name, parent, active);
        g.AddComponent<Toggle>().onValueChanged.AddListener(onValueChanged);
        return g;
    }

    static SoundsManager soundsManager()
    {
        SoundsManager sounds = make("SoundsManager").AddComponent<SoundsManager>();
        sounds.buttonSound = sounds.gameObject.AddComponent<AudioSource>();
        return sounds;
    }
}
