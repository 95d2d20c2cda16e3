/*
 * Lays out a row of reward or penalty icons from a fixed pool of sprites. Start records the local
 * positions of the first and last sprite, and the first sprite's width as the spacing. Both
 * LoadModel overloads map their items to sprite animation names and hand them to
 * LoadForAnimations. That method hides every sprite, then places one sprite per name according to
 * currentAlignment. An unknown item maps to an empty animation name after a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationResultView : MonoBehaviour {

    /// <summary>
    /// Tints every placed icon near black instead of white.
    /// </summary>
    public bool isBlack = false;
    public Alignment currentAlignment = Alignment.LtoR;

    public enum Alignment { LtoR = 0, RtoL = 1, Center = 2 }

    protected Color colorBlack = new Color(0.1f, 0.1f, 0.1f, 1.0f);
    protected Color colorNormal = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    public PackedSprite[] imageRewards;

    private Vector3 leftPos;
    private Vector3 rightPos;
    private float xOffset;

    void Start() {
        // leftPos comes from the last sprite and rightPos from the first; xOffset is the spacing
        // between placed icons.
        leftPos = imageRewards[imageRewards.Length - 1].transform.localPosition;
        rightPos = imageRewards[0].transform.localPosition;
        xOffset = imageRewards[0].width;
    }

    public void LoadModel(List<InventoryItem.InventoryType> itemTypes) {
        // Extra items are only logged; LoadForAnimations stops placing once the pool is used up.
        if (itemTypes.Count > imageRewards.Length) {
            Debug.Log("LocationResultView - Number of InventoryTypes: " + itemTypes.Count + " greater than number of images: " + imageRewards.Length);
        }
        List<string> animations = new List<string>();
        foreach (InventoryItem.InventoryType item in itemTypes) {
            animations.Add(GetSpriteAnimationForInventory(item));
        }
        LoadForAnimations(animations);
    }

    public void LoadModel(List<GameNotification> icons) {
        if (icons.Count > imageRewards.Length) {
            Debug.Log("LocationResultView - Number of Icons: " + icons.Count + " greater than number of images: " + imageRewards.Length);
        }
        List<string> animations = new List<string>();
        foreach (GameNotification n in icons) {
            animations.Add(GetSpriteAnimationForNotification(n));
        }
        LoadForAnimations(animations);
    }

    protected void DisableAllRewardIcons() {
        foreach (PackedSprite ps in imageRewards) {
            ps.Hide(true);
        }
    }

    protected void LoadForAnimations(List<string> animations) {
        DisableAllRewardIcons();

        int firstImage = 0;
        int currPlaced = 0;
        
        Vector3 newPosition = rightPos;
        // Center starts from the midpoint of the two stored positions and shifts left by half the
        // row. Example with four icons: (4 - 1) / 2 is 1 in integer division, plus a half for the
        // even count, so icons sit at -1.5, -0.5, 0.5 and 1.5 spacings from the midpoint; with
        // three they sit at -1, 0 and 1.
        if (currentAlignment == Alignment.Center) {
            Vector3 currDiff = leftPos - rightPos;
            currDiff.Scale(new Vector3(0.5f, 0.5f, 0.5f));
            currDiff = newPosition + currDiff;
            currDiff.x -= xOffset * ((animations.Count - 1) / 2);
            if (animations.Count % 2 == 0) {
                currDiff.x -= xOffset / 2.0f;
            }
            newPosition = currDiff;
        } else if (currentAlignment == Alignment.RtoL) {
            // RtoL starts at the first sprite's position and steps with a negative spacing; the
            // field is changed in place, so it stays negative for every later call.
            if (xOffset > 0.0f) {
                xOffset = -1.0f * xOffset;
            }
        } else if (currentAlignment == Alignment.LtoR) {
            // LtoR starts at the last sprite's position and uses sprites from the end of the array
            // backward.
            firstImage = imageRewards.Length - 1;
            newPosition = leftPos;
        }

        foreach (string anim in animations) {
            // At most one icon per sprite is placed.
            if (currPlaced >= imageRewards.Length) {
                break;
            }
            imageRewards[firstImage].Hide(false);
            imageRewards[firstImage].PlayAnim(anim);
            Vector3 placementPosition = newPosition;
            // Each icon sits currPlaced spacings from the start position.
            placementPosition.x += xOffset * currPlaced++;
            imageRewards[firstImage].transform.localPosition = placementPosition;
            if (isBlack) {
                imageRewards[firstImage].SetColor(colorBlack);
            } else {
                imageRewards[firstImage].SetColor(colorNormal);
            }

            if (currentAlignment == Alignment.LtoR) {
                firstImage--;
            } else {
                firstImage++;
            }
        }
    }

    /// <summary>
    /// Returns the sprite animation name for an inventory type, or an empty string after a warning
    /// for any type not listed.
    /// </summary>
    protected string GetSpriteAnimationForInventory(InventoryItem.InventoryType item) {
        switch (item) {
            case InventoryItem.InventoryType.Ally:
                return "Ally";
            case InventoryItem.InventoryType.Clue:
                return "Clue";
            case InventoryItem.InventoryType.CommonItem:
                return "Common";
            case InventoryItem.InventoryType.Spell:
                return "Spell";
            case InventoryItem.InventoryType.UniqueItem:
                return "Unique";
            default:
                Debug.LogWarning("LocationResultView InventoryType: " + item + " unable to translate to animation");
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Same mapping for notification icons, keyed on the notification's ID.
    /// </summary>
    protected string GetSpriteAnimationForNotification(GameNotification notification) {
        switch (notification.ID) {
            case GameNotification.GameNotificationType.AllyCurrent:
                return "Ally";
            case GameNotification.GameNotificationType.ClueCurrent:
                return "Clue";
            case GameNotification.GameNotificationType.CommonItemCurrent:
                return "Common";
            case GameNotification.GameNotificationType.Doom:
                return "Doom";
            case GameNotification.GameNotificationType.ElderSign:
                return "ElderSign";
            case GameNotification.GameNotificationType.GateOpens:
                return "Gate";
            case GameNotification.GameNotificationType.Monster:
                return "Monster";
            case GameNotification.GameNotificationType.SanityCurrent:
                return "Sanity";
            case GameNotification.GameNotificationType.SpellCurrent:
                return "Spell";
            case GameNotification.GameNotificationType.StaminaCurrent:
                return "Stamina";
            case GameNotification.GameNotificationType.UniqueItemCurrent:
                return "Unique";
            default:
                Debug.LogWarning("LocationResultView: Notification: " + notification + " unable to translate to view animation");
                break;
        }
        return string.Empty;
    }
}
