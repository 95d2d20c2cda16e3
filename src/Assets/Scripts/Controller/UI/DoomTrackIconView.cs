/*
 * Shows one doom track slot as a doom or monster icon with an optional glow. Hide hides or shows
 * both sprites together, while LoadModel sets the glow's visibility on its own.
 */
using UnityEngine;

public class DoomTrackIconView : MonoBehaviour
{
    private const string kDoomIcon = "Doom";
    private const string kDoomMonster = "Monster";
    
    public PackedSprite imageMain;
    public PackedSprite imageGlow;
    
    public void LoadModel(bool isMonster, bool isGlowing)
    {
        if (isMonster)
        {
            imageMain.PlayAnim(kDoomMonster);
        }
        else
        {
            imageMain.PlayAnim(kDoomIcon);
        }
        
        if (isGlowing)
        {
            imageGlow.Hide(false);
        }
        else
        {
            imageGlow.Hide(true);
        }
    }
    
    public void Hide(bool isHidden)
    {
        imageMain.Hide(isHidden);
        imageGlow.Hide(isHidden);
    }

}
