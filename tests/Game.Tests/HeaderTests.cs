using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HeaderTests
{
    // Header: a notification flies in, then is posted (the trophy reaches the investigator) and calls back once,
    // later; doom flies to the Ancient One.
    [Fact]
    public void NotificationFliesIntoTheHeaderThenIsPosted()
    {
        Scene.Clear();
        GameScene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        HeaderViewController header = GameScene.Header();
        Investigator investigator = GameModel.Instance.ActiveInvestigator;
        int calls = 0;

        header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.TrophyCurrent, 2), new Vector2(10, 10), delegate { calls++; });
        Assert.Equal(0, calls);
        Assert.Equal(0, investigator.Trophies);
        Scene.Frames(0.1f);
        Assert.Equal(0, calls);
        Scene.Frames(1f);
        Assert.Equal(1, calls);
        Assert.Equal(2, investigator.Trophies);

        header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.Doom, 1), new Vector2(10, 10), null);
        Scene.Frames(HeaderViewController.kHeaderNotificationPosDur + 0.05f);
        HeaderNotificationView flying = FlyingNotification();
        Assert.Equal(header.ancientOneMiniView.GetNotificationDestination().x, flying.transform.position.x);
        Assert.Equal(header.ancientOneMiniView.GetNotificationDestination().y, flying.transform.position.y);
        Scene.Frames(1f);
        Assert.Equal(1, GameModel.Instance.ActiveAncientOne.DoomCount);
        Assert.Equal(1, calls);
    }

    // J13: a Monster notification reaches the header, which places a drawn monster away from the investigator's
    // location and shows it appearing.
    [Fact]
    public void MonsterNotificationPlacesAMonsterAndShowsIt()
    {
        Scene.Clear();
        UnityEngine.Random.seed = 7;
        GameScene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        GameController game = GameScene.Game();
        GameScene.Start(game);
        GameModel model = GameModel.Instance;
        Location here = null;
        foreach (Location location in model.GetAvailableLocations())
        {
            if (here == null && location.HasAvailableMonsterTasks()) { here = location; }
        }
        if (here == null) { here = model.GetAvailableLocations()[1]; }
        model.PickLocationAsActive(here.ID);

        game.header.AnimateAndPostNotification(new GameNotification(GameNotification.GameNotificationType.Monster), new Vector2(0, 0), null);
        Assert.Equal(0, model.GetNumberOfMonstersInPlay());
        Scene.Frames(2f);

        Assert.Equal(1, model.GetNumberOfMonstersInPlay());
        DialogMonsterAppears shown = DialogViewController.Instance.dialogMonsterAppears;
        Assert.True(shown.gameObject.activeSelf);
        Monster monster = (Monster)shown.monsterTask.ModelObject;
        Location destination = null;
        foreach (Location location in model.GetAvailableLocations())
        {
            if (location.Tasks.Contains(monster)) { destination = location; }
        }
        Assert.NotNull(destination);
        Assert.NotSame(here, destination);
        Assert.Equal(destination.Name, shown.textDestination.Text);

        Scene.Frames(2f);
        shown.ConfirmDialog();
        Scene.Frames(3f);
        Assert.False(DialogViewController.Instance.DialogShowing());
    }

    // Header: stamina, sanity, doom, the clock and the bag show what the game controller hands on; the bag
    // button toggles the list unless input is blocked.
    [Fact]
    public void HeaderShowsTheGameAsItChanges()
    {
        Scene.Clear();
        UnityEngine.Random.seed = 7;
        GameScene.NewGame(Investigator.InvestigatorID.PRIVATE_EYE);
        GameModel model = GameModel.Instance;
        Investigator investigator = model.ActiveInvestigator;
        investigator.InventoryAdded(model.commonDeck.DrawCard(InventoryItem.InventoryID.Common_38Revolver));
        GameController game = GameScene.Game();
        GameScene.Start(game);
        InvestigatorHeaderView view = game.header.investigatorMiniView;

        investigator.AffectStamina(-2);
        investigator.AffectSanity(-1);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.Doom, 1), model);
        GameNotificationProcessor.Instance.PostNotification(new GameNotification(GameNotification.GameNotificationType.ClockAdvance), model);
        Scene.Frames(1.5f);
        Assert.Equal((investigator.MaxStamina - 2).ToString(), view.textStamina.Text);
        Assert.Equal((investigator.MaxSanity - 1).ToString(), view.textSanity.Text);
        Assert.Equal("1", game.header.ancientOneMiniView.textDoom.Text);
        Assert.Equal(270f, game.header.doomClockMiniView.imageDayNight.transform.localEulerAngles.z, 1);

        GameOptions.Instance.HelpVideo4Watched = true;
        foreach (Location location in model.GetAvailableLocations())
        {
            if (location.ID != Location.LocationID.Entrance) { game.locationPick.LocationSelected(location); }
        }
        game.locationPick.LocationPlay();
        Scene.Frames(6f);
        Assert.Equal(InvestigatorHeaderView.InventoryBagState.Glowing, view.InventoryBag);
        view.buttonInvestigatorInventory.Press();
        Assert.True(view.inventoryView.Visible);
        view.buttonInvestigatorInventory.Press();
        Assert.False(view.inventoryView.Visible);
        game.header.SetInputEnabled(false);
        view.buttonInvestigatorInventory.Press();
        Assert.False(view.inventoryView.Visible);
    }

    static HeaderNotificationView FlyingNotification()
    {
        foreach (GameObject go in GameObject.Live())
        {
            HeaderNotificationView view = go.GetComponent<HeaderNotificationView>();
            if (view != null && view.ModelObject != null) { return view; }
        }
        return null;
    }
}

// The in-game scene's parts for these tests (used by ItemTests too): the header, the dialogs and the game
// controller with their sub-views, made as the scene holds them. The scenes are not in the sources, so each
// view's empty fields of game types are filled with new views (lists with several), as deep as the views go.
internal static class GameScene
{
    const int kDepth = 5;
    const int kListSize = 6;
    const int kDiceCount = 8;
    static readonly Assembly game = typeof(GameModel).Assembly;
    static readonly Assembly standIns = typeof(SpriteRoot).Assembly;

    // A new game with these investigators against Azathoth; the listeners of earlier games are let go.
    public static void NewGame(params Investigator.InvestigatorID[] ids)
    {
        GameNotificationProcessor.Instance.RemoveAllEventListeners();
        GameModel.Instance.StartNewGame(AncientOne.AncientOneID.Azathoth, new List<Investigator.InvestigatorID>(ids));
        GameModel.Instance.LocationLeave();
    }

    // The game scene: the header, nameplate, video canvas, dialogs and game controller.
    public static GameController Game()
    {
        HeaderViewController header = Header();
        Make<NameplateView>();
        Make<VideoCanvasView>();
        Make<DialogViewController>();
        return (GameController)Make(typeof(GameController), delegate(MonoBehaviour made) { ((GameController)made).header = header; });
    }

    // The game controller starts the game once the frame rate has been steady for 60 frames (it listens
    // for the game's notifications, readies the header, goes to the location pick, lets the dialogs run)
    // and shows the new game's dialog, which the player closes.
    public static void Start(GameController game)
    {
        Scene.Frames(4f);
        Assert.True(DialogViewController.Instance.dialogNewGame.gameObject.activeSelf);
        DialogViewController.Instance.dialogNewGame.ConfirmDialog();
        Scene.Frames(1f);
    }

    public static HeaderViewController Header()
    {
        Make<ResourceWrapper>();
        Make<AudioManager>();
        HeaderViewController header = Make<HeaderViewController>();
        header.ancientOneMiniView.buttonAncientOne.transform.position = new Vector3(-8, 6, 0);
        header.investigatorMiniView.buttonInvestigator.transform.position = new Vector3(8, 6, 0);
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
        GameObject go = new GameObject(type.Name);
        go.SetActive(false);
        go.tag = TagOf(type);
        MonoBehaviour view = (MonoBehaviour)go.AddComponent(type);
        if (setup != null) { setup(view); }
        Scene.Fill(view);
        Fill(view, depth);
        go.SetActive(true);
        return view;
    }

    static string TagOf(Type type)
    {
        if (type == typeof(AudioManager)) { return "AudioManager"; }
        if (type == typeof(NameplateView)) { return "Nameplate"; }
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
        if (depth <= 0) { return; }
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            object value = field.GetValue(view);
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
                System.Collections.IList parts = (System.Collections.IList)Activator.CreateInstance(type);
                for (int i = 0; i < ListSize(type.GetGenericArguments()[0]); i++) { parts.Add(Part(type.GetGenericArguments()[0], view, depth)); }
                field.SetValue(view, parts);
            }
        }

        // A mesh is drawn by a renderer beside it; prefabs that the views copy hold the parts the copies
        // are looked up by
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            MeshFilter mesh = field.GetValue(view) as MeshFilter;
            if (mesh != null && mesh.GetComponent<Renderer>() == null) { mesh.gameObject.AddComponent<MeshRenderer>(); }
            GameObject sparkle = field.GetValue(view) as GameObject;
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
            progress.imageCircleIcon.animations = new UVAnimation[] { new UVAnimation(), new UVAnimation(), new UVAnimation(), new UVAnimation() };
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
            part.transform.parent = parent.transform;
            return part;
        }
        GameObject child = new GameObject(type.Name);
        child.transform.parent = parent.transform;
        if (type == typeof(GameObject)) { return child; }
        if (type == typeof(Transform)) { return child.transform; }
        return child.AddComponent(type);
    }
}
