/*
 * Fills a location panel with the descriptions of its active effects, an optional timing icon,
 * flavour text, the label for the fail button, and the reward and failure subviews. Effect text is
 * built line by line, and a localized no-effect string replaces it when no effect is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocationInfoView : MonoBehaviour
{
    public SpriteText locationFlavor;
    public SpriteText locationEffect;

    public LocationResultView successes;
    public LocationResultView failures;

    public UIButton failButton;
    public PackedSprite imageEffectIcon;
    
    void Start()
    {
        Localize();
    }

    public void LoadModel(Location toShow)
    {
        List<LocationEffect> effects = toShow.LocationEffects;

        locationEffect.Text = string.Empty;
        this.imageEffectIcon.Hide(true);

        // Each active effect adds one line ending in a newline; the icon follows the last active
        // midnight or terror effect, since each one overwrites the one before.
        foreach (LocationEffect effect in effects)
        {
            if (effect.IsActive == true)
            {
                locationEffect.Text += (effect.EffectDescriptionWithQualifier) + "\n";

                switch (effect.Timing)
                {
                    case LocationEffect.EffectTiming.AtMidnight:
                        this.imageEffectIcon.Hide(false);
                        QuickIconView.LoadIcon(GameNotification.GameNotificationType.Midnight, imageEffectIcon);
                        break;

                    case LocationEffect.EffectTiming.Terror:
                        this.imageEffectIcon.Hide(false);
                        QuickIconView.LoadIcon(GameNotification.GameNotificationType.TerrorEffect, imageEffectIcon);
                        break;

                    default:
                        break;
                }
            }
        }

        if (locationEffect.Text == string.Empty)
        {
            locationEffect.Text = Localization.GetString(Localization.StringKey.LocationEffect_NoEffect);
        }
     
        locationFlavor.Text = toShow.FlavorText;

        // Before the first roll of a location resolve, the button offers a repick instead of a
        // fail.
        if (GameModel.Instance.State == GameModel.GameState.LocationResolve_PreFirstRoll)
        {
            failButton.Text = Localization.GetString(Localization.StringKey.UI_LocationInfo_RepickButton);
        }
        else
        {
            failButton.Text = Localization.GetString(Localization.StringKey.UI_LocationInfo_FailButton);
        }

        successes.LoadModel(toShow.Rewards);
        failures.LoadModel(toShow.Failures);
    }
    
    protected void Localize()
    {
       
    }
}
