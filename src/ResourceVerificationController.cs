using UnityEngine;

// Controller of the "Verify" scene, which gets the game's resources ready
public class ResourceVerificationController : MonoBehaviour
{
    // Set before going to the "Verify" scene to clear the cache before downloading again
    public static bool ClearCacheBeforeDownloading = false;

    // The resources need loading while no resource quality has been chosen
    public static bool NeedsToLoadAssets
    {
        get
        {
            return ResourceWrapper.GetURLForResourceSetting() == string.Empty;
        }
    }
}
