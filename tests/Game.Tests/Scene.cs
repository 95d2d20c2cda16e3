// The scene's part for the tests: a fresh data folder and prefs, GameObjects with the views on them,
// the inspector fields that hold stand-in objects filled, tags set, and frames run on the frame loop;
// the pieces of the game scene that several tests build (Scene), and the whole game scene (GameScene).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
    /// <summary>
    /// Runs once when the test assembly loads, before any test.
    /// </summary>
    [ModuleInitializer]
    internal static void UseTemporaryDataFolder()
    {
        // A new folder each run keeps data saved by other runs out of these tests.
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable(Application.kDataPathVariable, folder);
    }

    // Empties the scene and the saved prefs, as a fresh start of the game does.
    public static void Clear()
    {
        foreach (GameObject go in GameObject.Live()) { UnityEngine.Object.Destroy(go); }
        // Prefs are deleted too, so options and scores saved by one test don't reach the next.
        PreviewLabs.PlayerPrefs.DeleteAll();
        iPhoneUtils.genuine = false;
    }

    // A GameObject holding the view, with its stand-in fields filled before it wakes, and its tag set.
    public static T Add<T>(string tag = null) where T : MonoBehaviour
    {
        // The view is filled while inactive and tagged before activation, since activation wakes
        // it and its wake may look for its fields and tag.
        T view = Hidden<T>();
        if (tag != null) { view.tag = tag; }
        view.gameObject.SetActive(true);
        return view;
    }

    // A view on an object that is not active (a prefab, or a panel or dialog the scene holds hidden), its
    // fields filled before it wakes.
    public static T Hidden<T>() where T : MonoBehaviour
    {
        return (T)Hidden(typeof(T), typeof(T).Name);
    }

    public static Component Hidden(Type type, string name)
    {
        GameObject go = new GameObject(name);
        // The object is made inactive before the component is added, so the view doesn't wake
        // until Fill has run.
        go.SetActive(false);
        Component view = go.AddComponent(type);
        Fill(view);
        return view;
    }

    // A view on a child object of the parent view, as the scene nests them.
    public static T Child<T>(Component parent) where T : MonoBehaviour
    {
        T view = Add<T>();
        view.transform.parent = parent.transform;
        return view;
    }

    // Fills each empty inspector field whose type is a stand-in (a sprite, text, control, GameObject,
    // renderer...) with a new one on a child object, as the scene would hold it.
    public static void Fill(Component view)
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            // A Unity object converts to false when null or destroyed, so only fields holding a
            // live object are kept as set.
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

    // The view's meshes as the scene holds them: each filter with its renderer.
    public static void WithRenderers(Component view)
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            MeshFilter mesh = field.GetValue(view) as MeshFilter;
            // A renderer is added only where none exists, so running this twice on a view adds
            // nothing.
            if (mesh != null && mesh.GetComponent<Renderer>() == null) { mesh.gameObject.AddComponent<MeshRenderer>(); }
        }
    }

    // The inspector's link from a button to the method its tap calls.
    public static void Wire(AutoSpriteControlBase button, MonoBehaviour script, string method)
    {
        button.scriptWithMethodToInvoke = script;
        // The method is named by string, so a wrong name fails only when the button is tapped.
        button.methodToInvoke = method;
    }

    public static void Frames(float seconds) { FrameLoop.Run(seconds); }

    // A new game with these investigators against Azathoth, as the menu starts it; the listeners of
    // earlier games are let go (the model's state is kept: the game scene's tests leave the location).
    public static GameModel NewGame(params Investigator.InvestigatorID[] ids)
    {
        // Listeners left by earlier tests' views are dropped first, so they don't answer this
        // game's notifications.
        GameNotificationProcessor.Instance.RemoveAllEventListeners();
        GameModel.Instance.StartNewGame(AncientOne.AncientOneID.Azathoth, new List<Investigator.InvestigatorID>(ids));
        return GameModel.Instance;
    }

    // The objects every scene keeps: resources, audio and the video canvas.
    public static void Services()
    {
        Add<ResourceWrapper>();
        Add<AudioManager>("AudioManager");
        Add<VideoCanvasView>(VideoCanvasView.kTag);
    }

    // The header with its blinds, the mini views (their progress circles, the bag's inventory list, no
    // die indicators) and the notification that flies into it.
    public static HeaderViewController Header()
    {
        HeaderViewController header = Add<HeaderViewController>(HeaderViewController.kTag);
        header.transitionBlinds = Add<TransitionBlindsView>();
        header.ancientOneMiniView = Add<AncientOneHeaderView>();
        header.ancientOneMiniView.progressDoom = ProgressCircle();
        header.ancientOneMiniView.progressElder = ProgressCircle();
        header.investigatorMiniView = Add<InvestigatorHeaderView>();
        header.investigatorMiniView.inventoryView = Add<InventoryListView>();
        header.investigatorMiniView.progressSanity = ProgressCircle();
        header.investigatorMiniView.progressStamina = ProgressCircle();
        header.doomClockMiniView = Add<DoomClockHeaderView>();
        header.dicePoolMiniView = Add<DicePoolHeaderView>();
        header.dicePoolMiniView.dieIndicators = new List<DieHeaderView>();
        header.prefabNotificationView = Add<HeaderNotificationView>();
        return header;
    }

    // The dialog manager with every dialog it sets up, each hidden on its own object (its meshes drawn)
    // until it is shown. Its queue stays paused until the game's start sequence, or a test, runs it.
    public static DialogViewController Dialogs()
    {
        DialogViewController dialogs = Add<DialogViewController>(DialogViewController.kTag);
        foreach (FieldInfo field in typeof(DialogViewController).GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // Only public fields of a DialogBase type get a dialog, each on an inactive object
            // named after its field.
            if (!typeof(DialogBase).IsAssignableFrom(field.FieldType)) { continue; }
            Component dialog = Hidden(field.FieldType, field.Name);
            WithRenderers(dialog);
            field.SetValue(dialogs, dialog);
        }
        return dialogs;
    }

    // A progress circle whose sprite holds its frames, named "0" on as the art names them (eleven: 0% to
    // 100% in tens); the view plays the one its share of the count picks.
    public static CircularProgressView ProgressCircle(int frames = 11)
    {
        return ProgressCircle(Add<CircularProgressView>(), frames);
    }

    public static CircularProgressView ProgressCircle(CircularProgressView circle, int frames)
    {
        // Frame names run "0" to frames - 1; with the default eleven, 7 of 14 plays "5", and with
        // GameScene's four the names are "0" to "3".
        circle.imageCircleIcon.animations = new UVAnimation[frames];
        for (int i = 0; i < frames; i++)
        {
            circle.imageCircleIcon.animations[i] = new UVAnimation();
            circle.imageCircleIcon.animations[i].name = i.ToString();
        }
        return circle;
    }

    // The pick view's map: twelve spawn points for the location views, the prefab they are copied from
    // (hidden, as a prefab is) and the entrance's view.
    public static MapView Map()
    {
        MapView map = Add<MapView>();
        map.allSpawnLocations = new List<GameObject>();
        for (int i = 0; i < 12; i++)
        {
            GameObject spot = new GameObject("spawn" + i);
            spot.transform.parent = map.transform;
            map.allSpawnLocations.Add(spot);
        }
        // The prefab is kept inactive so it doesn't wake as a scene object.
        map.prefabLocation = Hidden<MapLocationView>();
        map.prefabLocation.imageRings = new List<PackedSprite>();
        map.entranceLocation = Add<MapLocationView>();
        map.entranceLocation.imageRings = new List<PackedSprite>();
        WithRenderers(map);
        return map;
    }

    // A task view with its icon's mesh and six spots for the icons of what it needs, copied from the prefab.
    public static TaskView Task(GameObject iconPrefab)
    {
        TaskView task = Add<TaskView>();
        task.icon.AddComponent<MeshFilter>();
        task.icon.AddComponent<MeshRenderer>();
        task.prefabTaskIcon = iconPrefab;
        task.taskIconLocations = new Transform[6];
        for (int i = 0; i < task.taskIconLocations.Length; i++)
        {
            GameObject spot = new GameObject("iconSpot" + i);
            spot.transform.parent = task.transform;
            task.taskIconLocations[i] = spot.transform;
        }
        return task;
    }
}

// The whole in-game scene (for HeaderTests and ItemTests): the header, the dialogs and the game
// controller with their sub-views, made as the scene holds them. The scenes are not in the sources, so each
// view's empty fields of game types are filled with new views (lists with several), as deep as the views go.
internal static class GameScene
{
    /// <summary>
    /// Each level of made parts goes one deeper and Fill stops at 0, so views nested more than five
    /// levels down keep empty fields.
    /// </summary>
    const int kDepth = 5;
    /// <summary>
    /// Lists and arrays of parts get six entries, except lists of dice views.
    /// </summary>
    const int kListSize = 6;
    /// <summary>
    /// Dice view lists get eight entries, one for each die of the pool they hold.
    /// </summary>
    const int kDiceCount = 8;
    static readonly Assembly game = typeof(GameModel).Assembly;
    static readonly Assembly standIns = typeof(SpriteRoot).Assembly;

    // The game scene: the header, nameplate, video canvas, dialogs and game controller.
    public static GameController Game()
    {
        HeaderViewController header = Header();
        Make<NameplateView>();
        Make<VideoCanvasView>();
        Make<DialogViewController>();
        // The header is set in setup, before Fill, so Fill keeps it and the controller uses the
        // header made above rather than a new one.
        return (GameController)Make(typeof(GameController), delegate(MonoBehaviour made) { ((GameController)made).header = header; });
    }

    // The game controller starts the game once the frame rate has been steady for 60 frames (it listens
    // for the game's notifications, readies the header, goes to the location pick, lets the dialogs run)
    // and shows the new game's dialog, which the player closes.
    public static void Start(GameController game)
    {
        // Four seconds cover the wait for 60 steady frames and the start sequence, after which the
        // new game's dialog must be open.
        Scene.Frames(4f);
        Assert.True(DialogViewController.Instance.dialogNewGame.gameObject.activeSelf);
        DialogViewController.Instance.dialogNewGame.ConfirmDialog();
        Scene.Frames(1f);
    }

    // The header made whole, with the resources and audio it uses; its two buttons placed apart, as the
    // notifications fly to them; started.
    public static HeaderViewController Header()
    {
        Make<ResourceWrapper>();
        Make<AudioManager>();
        HeaderViewController header = Make<HeaderViewController>();
        header.ancientOneMiniView.buttonAncientOne.transform.position = new Vector3(-8, 6, 0);
        header.investigatorMiniView.buttonInvestigator.transform.position = new Vector3(8, 6, 0);
        // A short run lets the header wake and start before the rest of the scene is made.
        Scene.Frames(0.05f);
        return header;
    }

    public static T Make<T>() where T : MonoBehaviour
    {
        return (T)Make(typeof(T), null);
    }

    public delegate void Setup(MonoBehaviour made);

    // A view as the scene loads it: its tag set and its fields filled (its parts made first) before it
    // wakes.
    public static MonoBehaviour Make(Type type, Setup setup)
    {
        return Make(type, setup, kDepth);
    }

    static MonoBehaviour Make(Type type, Setup setup, int depth)
    {
        // Scene.Hidden fills the library-type fields first; tag and setup come before Fill so what
        // they set is kept, and activation comes last so the view wakes whole.
        MonoBehaviour view = (MonoBehaviour)Scene.Hidden(type, type.Name);
        view.tag = TagOf(type);
        if (setup != null) { setup(view); }
        Fill(view, depth);
        view.gameObject.SetActive(true);
        return view;
    }

    static string TagOf(Type type)
    {
        // AudioManager and NameplateView have their tags given by type here.
        if (type == typeof(AudioManager)) { return "AudioManager"; }
        if (type == typeof(NameplateView)) { return "Nameplate"; }
        // Other views take their public static string kTag when they have one; without it they
        // stay "Untagged".
        FieldInfo kTag = type.GetField("kTag", BindingFlags.Static | BindingFlags.Public);
        return kTag != null && kTag.FieldType == typeof(string) ? (string)kTag.GetValue(null) : "Untagged";
    }

    static bool IsView(Type type)
    {
        return typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly == game && !type.IsAbstract;
    }

    static bool IsPart(Type type)
    {
        return IsView(type) || type == typeof(GameObject) || type == typeof(Transform)
            || (typeof(Component).IsAssignableFrom(type) && type.Assembly == standIns && !type.IsAbstract);
    }

    static void Fill(MonoBehaviour view, int depth)
    {
        // The depth limit ends the recursion for views that hold views of their own type.
        if (depth <= 0) { return; }
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            object value = field.GetValue(view);
            // Only view fields holding no live object are replaced; the conversion is false for
            // null or destroyed objects.
            if (IsView(type) && !(value as UnityEngine.Object))
            {
                field.SetValue(view, Part(type, view, depth));
            }
            else if (type.IsArray && IsPart(type.GetElementType()) && (value == null || ((Array)value).Length == 0))
            {
                Array parts = Array.CreateInstance(type.GetElementType(), ListSize(type.GetElementType()));
                for (int i = 0; i < parts.Length; i++) { parts.SetValue(Part(type.GetElementType(), view, depth), i); }
                field.SetValue(view, parts);
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsPart(type.GetGenericArguments()[0])
                && (value == null || ((System.Collections.IList)value).Count == 0))
            {
                // The list is created with the field's own type so SetValue accepts it.
                System.Collections.IList parts = (System.Collections.IList)Activator.CreateInstance(type);
                for (int i = 0; i < ListSize(type.GetGenericArguments()[0]); i++) { parts.Add(Part(type.GetGenericArguments()[0], view, depth)); }
                field.SetValue(view, parts);
            }
        }

        // A mesh is drawn by a renderer beside it; prefabs that the views copy hold the parts the copies
        // are looked up by
        Scene.WithRenderers(view);
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            GameObject sparkle = field.GetValue(view) as GameObject;
            // The name check picks GameObject fields with "Sparkle" in their names; the component
            // check keeps a second fill from adding the pair twice.
            if (sparkle != null && field.Name.Contains("Sparkle") && sparkle.GetComponent<SparkleBlastView>() == null)
            {
                sparkle.AddComponent<ParticleAnimator>();
                sparkle.AddComponent<SparkleBlastView>();
            }
        }
        TaskView task = view as TaskView;
        if (task != null)
        {
            task.icon.AddComponent<MeshFilter>();
            task.icon.AddComponent<MeshRenderer>();
            // Prefabs that views copy are made one level deeper, so they count against the same
            // depth limit.
            task.prefabTaskIcon = Make(typeof(TaskIconView), null, depth - 1).gameObject;
        }
        InventoryListView inventory = view as InventoryListView;
        if (inventory != null)
        {
            GameObject item = Make(typeof(InventoryItemView), null, depth - 1).gameObject;
            item.AddComponent<UIListItemContainer>();
            inventory.prefabActionView = item;
        }
        CircularProgressView progress = view as CircularProgressView;
        if (progress != null)
        {
            // Four frames here, named "0" to "3".
            Scene.ProgressCircle(progress, 4);
        }
        DieView die = view as DieView;
        if (die != null)
        {
            die.dieInteractArea.gameObject.AddComponent<DieDropHandler>();
        }
        LocationPickSmallView small = view as LocationPickSmallView;
        if (small != null)
        {
            small.prefabQuickIcon.AddComponent<PackedSprite>();
        }
    }

    // Lists of dice views hold the whole dice pool
    static int ListSize(Type type)
    {
        return type == typeof(DieView) || type == typeof(DieDropTargetView) || type == typeof(DieHeaderView) ? kDiceCount : kListSize;
    }

    static UnityEngine.Object Part(Type type, Component parent, int depth)
    {
        if (IsView(type))
        {
            MonoBehaviour part = Make(type, null, depth - 1);
            // Each part is made a child of the view that holds it, as the scene nests them.
            part.transform.parent = parent.transform;
            return part;
        }
        GameObject child = new GameObject(type.Name);
        child.transform.parent = parent.transform;
        if (type == typeof(GameObject)) { return child; }
        if (type == typeof(Transform)) { return child.transform; }
        // Other library components get their own child object too.
        return child.AddComponent(type);
    }
}
