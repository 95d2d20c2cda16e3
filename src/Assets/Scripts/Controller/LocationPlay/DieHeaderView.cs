/*
 * Shows a die as a header icon by building an animation name from its type and state and playing
 * it on the sprite. The sprite needs an animation for every name this can produce.
 */
using System;
using UnityEngine;

public class DieHeaderView : MonoBehaviour
{
    public PackedSprite imageIcon;
    
    public void LoadModel(Die toLoad)
    {
        imageIcon.PlayAnim(ConvertDieToIconAnimFrame(toLoad));
    }

    protected string ConvertDieToIconAnimFrame(Die toConvert)
    {
        // Added, Rolling and Held share the Rolling frame, and every other state falls to Used. A
        // held yellow die becomes "Yellow_Rolling". A type with no case adds no prefix, so a held
        // die of unlisted type would play just "Rolling".
        string animName = String.Empty;
        
        // type of die
        switch (toConvert.Type)
        {
        case Die.DieType.Green:
            animName += "Green_";
            break;
        case Die.DieType.Red:
            animName += "Red_";
            break;
        case Die.DieType.Yellow:
            animName += "Yellow_";
            break;
        }
        
        // state of die
        switch (toConvert.State)
        {
        case Die.DieState.Added:
        case Die.DieState.Rolling:
        case Die.DieState.Held:
            animName += "Rolling";
            break;
        case Die.DieState.Available:
            animName += "Available";
            break;
        case Die.DieState.Locked:
            animName += "Locked";
            break;
        default:
            animName += "Used";
            break;
        }

        return animName;
    }
}
