using UnityEngine;

public class ScreenOrientationController : MonoBehaviour
{
    DeviceOrientation lastOrientation;

    void Start()
    {
        //This does not prevent us from manually changing the orientation this is what we want
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;

        // Allow to rotate only on landscape
        Screen.autorotateToLandscapeLeft = true;    
        Screen.autorotateToLandscapeRight = true;
        lastOrientation = Input.deviceOrientation;
    }
    
    // Update is called once per frame
    void Update () {
        DeviceOrientation currentOrientation = Input.deviceOrientation;

        if(currentOrientation == lastOrientation)
        {
            return;
        }
        
        switch(Input.deviceOrientation)
        {
            case DeviceOrientation.LandscapeLeft:
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
                break;
            }
            case DeviceOrientation.LandscapeRight:
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
                break;
            }
        }

        lastOrientation = currentOrientation;
    }
}
