/*
 * Creates named GameObjects, optionally under a parent, and adds the UI components and blank
 * assets that the scene builders need. Ui gives the object a RectTransform and Obj does not. Text,
 * Image and Slider build on Ui, and Add builds on Obj.
 */
using UnityEngine;
using UnityEngine.UI;

// Small helpers the scene builders share: objects, UI pieces and blank placeholder art.
public static class SceneKit
{
    public static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        // SetParent with false keeps the local position, rotation and scale, so the new object
        // sits at its parent's origin.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, GameObject parent)
    {
        Image i = Ui(name, parent).AddComponent<Image>();
        i.sprite = Sprite();
        return i;
    }

    public static Slider Slider(string name, GameObject parent, float value)
    {
        Slider s = Ui(name, parent).AddComponent<Slider>();
        s.value = value;
        return s;
    }

    // Both scenes hold the same achievements, so a save's unlocked flags fit the start menu's viewer.
    public const int AchievementCount = 10;

    public static AchievementsHandler Achievements(GameObject go)
    {
        AchievementsHandler h = go.AddComponent<AchievementsHandler>();
        h.achievements = new System.Collections.Generic.List<achievementUnit>();
        // The list holds AchievementCount fresh achievementUnit entries, indexed 0 to 9.
        for (int i = 0; i < AchievementCount; i++) h.achievements.Add(new achievementUnit());
        return h;
    }

    /// <summary>
    /// Each call returns a new empty asset, so no asset is shared between callers.
    /// </summary>
    public static Sprite Sprite() { return new Sprite(); }
    public static AudioClip Clip() { return new AudioClip(); }
    public static Mesh Mesh() { return new Mesh(); }
}
