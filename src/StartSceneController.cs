/*
 * Chooses the first scene: Verify when ResourceVerificationController reports assets need loading,
 * otherwise MainMenu.
 */
using UnityEngine;

public class StartSceneController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if(ResourceVerificationController.NeedsToLoadAssets == true)
        {
            Application.LoadLevel("Verify");
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
    }
}
