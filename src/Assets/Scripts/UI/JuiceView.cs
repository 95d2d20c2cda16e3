/*
 * Fills a juice bar by scaling its sprite's height while keeping its width.
 */
using UnityEngine;

public class JuiceView : MonoBehaviour
{
    public PackedSprite imageJuice;
    public PackedSprite imageIcon;

    private float maxJuiceHeight;

   

    private void Awake()
    {
        // This is read before any resize, so it is the full height. A percent of 0.25 on a height
        // of 80 gives 20.
        maxJuiceHeight = imageJuice.height;
    }

    public void SetPercentage(float percent)
    {
        Debug.Log("Setting Juice Percent: " + percent); 

        //Set juice filled amount
        imageJuice.SetSize(imageJuice.width, maxJuiceHeight * percent);
    }


}
