/*
 * Marks one location on the map. It parents itself under a map object, shows an icon animation
 * chosen from the location's world type, effects and monster tasks, and raises Selected when
 * tapped. A ping fires one expanding, fading ring per die locked at the location, half a second
 * apart, then refreshes the icon. Rings come from imageRings as a pool: each ring leaves the list
 * while it animates and returns when its fade ends. LoadModel must run before a ping or
 * LoadStaticImage, since both read the stored model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapLocationView : MonoBehaviour {
    public delegate void MapLocationViewEvent(MapLocationView origin);
    /// <summary>
    /// Starts with an empty handler, so raising the event needs no null check.
    /// </summary>
    public event MapLocationViewEvent Selected = delegate(MapLocationView a){};

    private const float kRingAnimDelay = 0.5f;
    private const float kRingAnimDuration = 1.0f;

    private const string kPortalImage = "Portal";
    private const string kPortalMonster = "Portal_Monster";
    private const string kPortalMidnight = "Portal_Midnight";
    private const string kPortalTerror = "Portal_Terror";
    private const string kPortalMidnightMonster = "Portal_MidnightMonster";
    private const string kPortalTerrorMonster = "Portal_TerrorMonster";

    private const string kStandardImage = "Normal";
    private const string kStandardMonster = "Normal_Monster";
    private const string kStandardMidnight = "Normal_Midnight";
    private const string kStandardTerror = "Normal_Terror";
    private const string kStandardMidnightMonster = "Normal_MidnightMonster";
    private const string kStandardTerrorMonster = "Normal_TerrorMonster";

    public PackedSprite imageIcon = null;
    public List<PackedSprite> imageRings;
    public UIButton buttonInteract;

    protected GameObject mapLocation = null;
    private Location model;
    /// <summary>
    /// Rings grow from this near-zero scale to full size.
    /// </summary>
    private Vector3 startScale = new Vector3(0.01f, 0.01f, 1.0f);
    private Vector3 endScale = new Vector3(1.0f, 1.0f, 1.0f);
    
    public GameObject MapLocation {
        get { return mapLocation; }
    }

    public Location ModelObject {
        get {
            return model;
        }
    }

    public void LoadModel(Location toLoad) {
        model = toLoad;

        // If Entrance, don't load, that was loaded with LoadActiveIcons()
        if (toLoad.ID != Location.LocationID.Entrance) {
            LoadStaticImage();
        }

        // Hide all the rings
        foreach (PackedSprite ps in imageRings) {
            // Only rings currently in the pool are hidden; rings still animating hide themselves
            // when their fade ends.
            ps.Hide(true);
        }
    }

    public void SetLocation(GameObject location) {
        // A null location clears the reference but leaves the current parent and position
        // unchanged.
        if (location == null) {
            mapLocation = null;
            return;
        }

        mapLocation = location;

        // Centres the marker on the map object.
        this.transform.parent = location.transform;
        this.transform.localPosition = new Vector3();
    }

    public void SetSelectable(bool isSelectable) {
        buttonInteract.controlIsEnabled = isSelectable;
    }

    public void PingLocation() {
        // Stopping by name first restarts a ping already in progress instead of running two at
        // once.
        StopCoroutine("CoroutinePingLocation");
        StartCoroutine("CoroutinePingLocation");
    }

    public void SetVisible(bool isVisible) {
        imageIcon.Hide(!isVisible);
    }

    protected IEnumerator CoroutinePingLocation() {
        List<Die.DieType> diceLocked = GameModel.Instance.GetDieLocksForLocation(model);

        int numRingsFired = 0;

        foreach (Die.DieType lockedDie in diceLocked) {
            Color tintColor = DieView.GetColorForDieState(lockedDie, Die.DieState.Rolling);
            FirePingRing(tintColor, 0.0f);
            yield return new WaitForSeconds(kRingAnimDelay);
            numRingsFired++;
        }

        // The ping sound plays only when at least one die is locked.
        if (numRingsFired != 0) {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPickMapPing);
        }
        LoadStaticImage();
    }

    protected void AnimationDelegateRingAnimationDone(EZAnimation anim) {
        PackedSprite ringUsed = (PackedSprite)anim.GetSubject();
        ringUsed.Hide(true);
        imageRings.Add(ringUsed);
    }

    protected void FirePingRing(Color tintColor, float delay) {
        // With every ring in flight, no ring fires.
        if (imageRings.Count <= 0) {
            return;
        }

        PackedSprite nextRing = imageRings[0];

        nextRing.Hide(false);
        nextRing.transform.localScale = new Vector3();
        Color fadedTintColor = tintColor;
        fadedTintColor.a = 0.0f;
        nextRing.SetColor(tintColor);

        AnimateScale.Do(nextRing.gameObject, EZAnimation.ANIM_MODE.FromTo, startScale, endScale, new EZAnimation.Interpolator(EZAnimation.linear), kRingAnimDuration, delay, null, null);
        // The scale runs over one second; the fade starts 0.1 s later, and its end callback hides
        // the ring and returns it to the pool.
        FadeSprite.Do(nextRing, EZAnimation.ANIM_MODE.FromTo, tintColor, fadedTintColor, new EZAnimation.Interpolator(EZAnimation.linear), kRingAnimDuration, delay + 0.1f, null, AnimationDelegateRingAnimationDone);

        imageRings.Remove(nextRing);
    }

    protected void LoadStaticImage() {
        string animName = string.Empty;

        if (model.IsOtherWorld) {
            animName = kPortalImage;
        } else {
            animName = kStandardImage;
        }

        // A terror effect takes precedence over a midnight effect.
        if (GameModel.Instance.LocationHasTerrorEffect(model)) {
            animName += "_Terror";
        } else if (GameModel.Instance.LocationHasMidnightEffect(model)) {
            animName += "_Midnight";
        }

        int numMonsterTasks = model.GetNumberMonsterTasks();
        if (numMonsterTasks > 0) {
            // The underscore is added only when no effect suffix was added, so names match the
            // constants above. Example: a portal with terror and a monster task gives
            // Portal_Terror, then Portal_TerrorMonster; a plain location with a monster gives
            // Normal_Monster.
            animName += (animName == kPortalImage || animName == kStandardImage) ? "_Monster" : "Monster";
        } 

        imageIcon.PlayAnim(animName);
    }

    protected void LocationTapped() {
        Selected(this);
    }
}
