/*
 * Drives the header for the active Ancient One: a button with its portrait material, and doom and
 * elder-sign counters, each shown as a number and a circular progress ring. ReloadModel fills
 * everything from a model and swaps the portrait through ResourceWrapper. ChangeDoom and
 * ChangeElderSign refresh one counter, fetching the model from GameModel if none is loaded, and
 * pulse its number.
 */
using UnityEngine;

public class AncientOneHeaderView : MonoBehaviour
{
    public Material materialAncientOne;
    
    public UIButton buttonAncientOne;

    public UIButton imageDoom;
    public SpriteText textDoom;
    public CircularProgressView progressDoom;
    
    public SpriteText textElderSign;
    public CircularProgressView progressElder;
    
    /// <summary>
    /// Full length of a counter pulse: half grows the number and half shrinks it back, and the
    /// change methods return this value.
    /// </summary>
    public static float kAnimateIconDuration = 1.0f;

    protected AncientOne model;

    public float ChangeDoom(GameNotification toHandle)
    {    
        // A negative notification value updates the counter silently; zero or more also plays the
        // earned sound.
        if(toHandle.Data >= 0)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerDoomEarned);
        }

        if(model == null)
        {
            model = GameModel.Instance.ActiveAncientOne;
        }
        
        textDoom.Text = model.DoomCount.ToString();
        // Fraction of the doom track filled, e.g. 3 doom on a 12-space track gives 0.25.
        progressDoom.SetPercent((float)model.DoomCount / (float)model.DoomTrack.Count);
        
        // Grows the number to 1.2x over half the duration; AnimationGrowComplete shrinks it back
        // over the same half, so the whole pulse matches the returned value.
        AnimateScale.Do(textDoom.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1f),
            EZAnimation.cubicOut, kAnimateIconDuration / 2f, 0f, null, AnimationGrowComplete);
        
        return kAnimateIconDuration;
    }

    public float ChangeElderSign(GameNotification toHandle)
    {
        if(toHandle.Data >= 0)
        {
            AudioManager.Instance.PlaySFx(AudioManager.Instance.headerElderSignEarned);
        }

        if(model == null)
        {
            model = GameModel.Instance.ActiveAncientOne;
        }
        
        textElderSign.Text = model.ElderSignCount.ToString();
        progressElder.SetPercent((float)model.ElderSignCount / (float)model.ElderSignMaxCount);
        
        AnimateScale.Do(textElderSign.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(1.2f, 1.2f, 1f),
            EZAnimation.cubicOut, kAnimateIconDuration / 2f, 0f, null, AnimationGrowComplete);
        
        return kAnimateIconDuration;
    }
    
    public Vector3 GetNotificationDestination()
    {   
        return buttonAncientOne.transform.position;
    }
    
    /// <summary>
    /// Replaces the model and refreshes both counters with no sound or pulse, then swaps the
    /// portrait texture.
    /// </summary>
    public void ReloadModel(AncientOne toLoad)
    {    
        model = toLoad;

        textDoom.Text = toLoad.DoomCount.ToString();
        progressDoom.SetPercent((float)toLoad.DoomCount / (float)toLoad.DoomTrack.Count);
        
        progressElder.SetPercent((float)model.ElderSignCount / (float)model.ElderSignMaxCount);
        textElderSign.Text = toLoad.ElderSignCount.ToString();
        
        LoadMaterialTexture(toLoad);
    }
    
    public void SetEnabled(bool isEnabled)
    {    
        Color toSet;

        if(isEnabled == true)
        {
            toSet = GameController.kEnabledColor;
        }
        else
        {
            toSet = GameController.kDisableColor;
        }

        // Disabling also blocks input on the button; the progress rings keep their colour.
        buttonAncientOne.controlIsEnabled = isEnabled;
        buttonAncientOne.SetColor(toSet);

        imageDoom.SetColor(toSet);
        textDoom.SetColor(toSet);
        textElderSign.SetColor(toSet);
    }

    protected void AnimationGrowComplete(EZAnimation anim)
    {
        Vector3 normalSize = new Vector3(1f, 1f, 1f);

        // Reuses the finished grow step's object and duration, so the number returns to scale 1
        // after the same half-length.
        AnimateScale.Do((GameObject)anim.GetSubject(), EZAnimation.ANIM_MODE.To, normalSize,
            EZAnimation.cubicIn, anim.Duration, 0f);
    }

    /// <summary>
    /// Builds the Resources path from the ID, e.g. Yig gives AncientOnes/Circle_Yig; an ID with no
    /// case passes only the folder prefix.
    /// </summary>
    protected void LoadMaterialTexture(AncientOne toLoad)
    {    
        string resourcePath = "AncientOnes/";
        
        switch(toLoad.ID)
        {
            case AncientOne.AncientOneID.Cthulhu:               resourcePath += "Circle_Cthulhu"; break;
            case AncientOne.AncientOneID.Nyarlathotep:          resourcePath += "Circle_Nyarlathotep"; break;
            case AncientOne.AncientOneID.Ithaqua:               resourcePath += "Circle_Ithaqua"; break;
            case AncientOne.AncientOneID.Azathoth:              resourcePath += "Circle_Azathoth"; break;
            case AncientOne.AncientOneID.Hastur:                resourcePath += "Circle_Hastur"; break;
            case AncientOne.AncientOneID.ShubNiggurath:         resourcePath += "Circle_ShubNiggurath"; break;
            case AncientOne.AncientOneID.Yig:                   resourcePath += "Circle_Yig"; break;
            case AncientOne.AncientOneID.YogSothoth:            resourcePath += "Circle_YogSothoth"; break;
        }
        
        ResourceWrapper.Instance.SetMaterialTexture(resourcePath, materialAncientOne);
    }
}
