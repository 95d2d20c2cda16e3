// The scene's part for the tests: a fresh data folder and prefs, GameObjects with the views on them,
// the inspector fields that hold stand-in objects filled, tags set, and frames run on the frame loop.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.kDataPathVariable, folder);
    }

    // Empties the scene and the saved prefs, as a fresh start of the game does.
    public static void Clear()
    {
        foreach (GameObject go in GameObject.Live()) { UnityEngine.Object.Destroy(go); }
        PreviewLabs.PlayerPrefs.DeleteAll();
        iPhoneUtils.genuine = false;
    }

    // A GameObject holding the view, with its stand-in fields filled before it wakes, and its tag set.
    public static T Add<T>(string tag = null) where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (tag != null) { go.tag = tag; }
        go.SetActive(false);
        T view = go.AddComponent<T>();
        Fill(view);
        go.SetActive(true);
        return view;
    }

    // Fills each empty inspector field whose type is a stand-in (a sprite, text, control, GameObject,
    // renderer...) with a new one on a child object, as the scene would hold it.
    public static void Fill(Component view)
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            if (field.GetValue(view) as UnityEngine.Object) { continue; }
            if (type == typeof(GameObject))
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = view.transform;
                field.SetValue(view, child);
            }
            else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(SpriteRoot).Assembly && !type.IsAbstract)
            {
                GameObject child = new GameObject(field.Name);
                child.transform.parent = view.transform;
                field.SetValue(view, child.AddComponent(type));
            }
            else if (type == typeof(Material))
            {
                field.SetValue(view, new Material());
            }
        }
    }

    public static void Frames(float seconds) { FrameLoop.Run(seconds); }
}
