/*
 * Loads textures and audio clips from versioned asset bundles on a media server, keyed by resource
 * path. A manifest text asset read in Start maps each bundle file to a version number handed to
 * Unity's cache-or-download call. Texture requests are pooled per path in a static list: materials
 * join the request for their path, one coroutine runs per request, and when it ends the texture
 * goes to every material still attached before the request is dropped. Audio callers get a request
 * object and poll isLoaded for loadedClip. The stored quality setting picks which server the URLs
 * point to.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourceWrapper : MonoBehaviour
{
    private const byte kEncryptKey              = 0x53;
    private const string kManifestResourceFile  = "ResourceManifest";
    /// <summary>
    /// Bundle version used when a file is absent from the manifest.
    /// </summary>
    private const int kDefaultAssetBundle       = 0;
    private const string kMediaServerHighURL    = "https://media.example/high/";
    private const string kMediaServerLowURL     = "https://media.example/low/";
    /// <summary>
    /// PlayerPrefs key holding the chosen ResourceQualitySetting as an int.
    /// </summary>
    private const string kResourceQualityKey    = "ES_ResourceQuality";

    public enum ResourceQualitySetting
    {
        LOW = 0, HIGH, RESET,
    }
        
    /// <summary>
    /// One texture path being loaded; every material in the list receives the texture when the
    /// download finishes, and isNew stays true until a coroutine has been started for it.
    /// </summary>
    protected class PendingTextureResourceRequest
    {
        public bool isNew;
        public string resourcePath;
        public List<Material> materialsToApplyTo;
        
        public PendingTextureResourceRequest(string newResource, List<Material> newMaterialList)
        {
            isNew               = true;
            resourcePath        = newResource;
            materialsToApplyTo  = newMaterialList;
        }
    }
    
    /// <summary>
    /// Handle given to audio callers: isLoaded turns true when loading ends, and loadedClip stays
    /// null if the download or bundle failed.
    /// </summary>
    public class PendingAudioResourceRequest
    {
        public bool         isLoaded;
        public string resourcePath;
        public AudioClip    loadedClip;
        
        public PendingAudioResourceRequest(string newRequest)
        {
            isLoaded      = false;
            resourcePath  = newRequest;
            loadedClip    = null;
        }
    }

    /// <summary>
    /// Assigned in Start, so Instance is null until the wrapper's Start has run.
    /// </summary>
    static ResourceWrapper myInstance = null;

    Dictionary<string, int> resourceManifest = new Dictionary<string, int>();
    
    /// <summary>
    /// Static, so pending requests are shared by every wrapper instance and outlive scene loads.
    /// </summary>
    static List<PendingTextureResourceRequest> pendingRequests = new List<PendingTextureResourceRequest>();
    static List<PendingAudioResourceRequest> pendingAudioRequests = new List<PendingAudioResourceRequest>();
    
    public static ResourceWrapper Instance
    {
        get
        {
            return myInstance;
        }
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the manifest the loaders read.
    /// </summary>
    public Dictionary<string, int> ResourceManifest
    {
        get
        {
            return new Dictionary<string, int>(resourceManifest);
        }
    }
    
    void Start()
    {
        myInstance = this;
        // Keeps the wrapper, and the coroutines it runs, alive across scene changes.
        DontDestroyOnLoad(gameObject);

        LoadResourceManifest();
    }

    public void SetMaterialTexture(string resourcePath, Material toSet)
    {
        // Shows the local Resources copy at once while the bundle version downloads.
        toSet.mainTexture = Resources.Load(resourcePath) as Texture2D;
        // A material waits on one path only, so an earlier, slower download for another path
        // cannot overwrite the texture asked for later.
        RemoveMaterialFromOtherRequests(toSet);
                
        PendingTextureResourceRequest resourceRequest = RequestForResourcePath(resourcePath);
        resourceRequest.materialsToApplyTo.Add(toSet);
        
        // Only the first material for a path starts the coroutine; later ones just join the list
        // and are applied when it completes.
        if(resourceRequest.isNew)
        {
            resourceRequest.isNew = false;
            StartCoroutine(CoroutineLoadTextureResourceFromCache(resourceRequest));
        }
    }
    
    public PendingAudioResourceRequest LoadAudioClipForResource(string resourcePath)
    {
        PendingAudioResourceRequest resourceRequest = new PendingAudioResourceRequest(resourcePath);
        pendingAudioRequests.Add(resourceRequest);
        
        StartCoroutine(CoroutineLoadAudioResourceFromFile(resourceRequest));
        
        return resourceRequest;
    }
    
    /// <summary>
    /// Emptying every material list means downloads still running finish without touching any
    /// material.
    /// </summary>
    public void ClearTextures()
    {
        for(int i = 0; i < pendingRequests.Count; ++i)
        {
            pendingRequests[i].materialsToApplyTo.Clear();
        }

        pendingRequests.Clear();
        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// e.g. AncientOnes/Circle_Yig becomes AncientOnes*Circle_Yig, the flat file name used in the
    /// download URL.
    /// </summary>
    public static string ConvertResourceFileNameToAssetBundleName(string resourcePath)
    {
        return resourcePath.Replace("/", "*");
    }

    public static string ConvertResourceFileNameToExportName(string resourcePath)
    {
        return resourcePath.Replace("/", "_");
    }

    /// <summary>
    /// XORs each byte with the key in place: the returned array is the input object itself, now
    /// overwritten. Applying the transform twice restores the data, which is why decryption runs
    /// the same loop.
    /// </summary>
    public static byte[] EncryptByteArray(byte[] toEncrypt)
    {
        byte[] encrypted = toEncrypt;

        for(int i = 0; i < toEncrypt.Length; ++i)
        {
            encrypted[i] = (byte)(toEncrypt[i] ^ kEncryptKey);
        }

        return encrypted;
    }

    public static byte[] DecryptByteArray(byte[] toDecrypt)
    {
        byte[] raw = toDecrypt;

        for(int i = 0; i < toDecrypt.Length; ++i)
        {
            raw[i] = (byte)(toDecrypt[i] ^ kEncryptKey);
        }

        return raw;
    }

    public static string GetURLForResourceSetting()
    {
        // Falls back to RESET when nothing is stored; RESET and any value other than HIGH or LOW
        // return string.Empty.
        ResourceQualitySetting quality = (ResourceQualitySetting)PreviewLabs.PlayerPrefs.GetInt(kResourceQualityKey, (int)ResourceQualitySetting.RESET);

        switch(quality)
        {
            case ResourceQualitySetting.HIGH: return kMediaServerHighURL;
            case ResourceQualitySetting.LOW: return kMediaServerLowURL;
            default: return string.Empty;
        }
    }

    public static void SetResourceQualitySetting(ResourceQualitySetting resourceSetting)
    {
        PreviewLabs.PlayerPrefs.SetInt(kResourceQualityKey, (int)resourceSetting);
        Debug.Log("Setting Quality Settings: " + resourceSetting);
    }

    /// <summary>
    /// Linear search by exact path; when nothing matches, a new request with an empty material list
    /// is created and registered.
    /// </summary>
    protected PendingTextureResourceRequest RequestForResourcePath(string resourcePath)
    {
        PendingTextureResourceRequest resourceRequest = null;

        foreach(PendingTextureResourceRequest aRequest in pendingRequests)
        {
            if(aRequest.resourcePath == resourcePath)
            {
                return aRequest;
            }
        }

        resourceRequest = new PendingTextureResourceRequest(resourcePath, new List<Material>());
        pendingRequests.Add(resourceRequest);

        return resourceRequest;
    }
    
    protected void RemoveMaterialFromOtherRequests(Material toRemove)
    {
        for(int i = 0; i < pendingRequests.Count; ++i)
        {
            pendingRequests[i].materialsToApplyTo.Remove(toRemove);
        }
    }

    protected IEnumerator CoroutineLoadTextureResourceFromCache(PendingTextureResourceRequest requestToLoad)
    {
        string convertedFile = ConvertResourceFileNameToAssetBundleName(requestToLoad.resourcePath);
        string fullFileURL = GetURLForResourceSetting() + convertedFile + ".unity3d";
        int assetBundleVersion = kDefaultAssetBundle;
        // The manifest key keeps the slash, so AncientOnes/Circle_Yig.unity3d is looked up while
        // AncientOnes*Circle_Yig.unity3d is fetched.
        string resourceManifestName = requestToLoad.resourcePath + ".unity3d";

        if(resourceManifest.ContainsKey(resourceManifestName) == true)
        {
            assetBundleVersion = resourceManifest[resourceManifestName];
        }
        else
        {
            Debug.Log("Warning Asset: " + resourceManifestName + " File Not Found");
        }

        // Unity's cache is keyed by URL and version, so raising a file's manifest number forces a
        // fresh download while an unchanged one reuses the cached bundle.
        using(WWW wwwRequest = WWW.LoadFromCacheOrDownload(fullFileURL, assetBundleVersion))
        {
            while(wwwRequest.isDone == false)
            {
                yield return null;
            }

            if(wwwRequest.error != null)
            {
                Debug.Log("Error Downloading URL: " + wwwRequest.error + " Asset Bundle: " + requestToLoad.resourcePath);
            }
            else
            {
                // The material list is read at completion, so materials added during the download
                // are included and ones moved to another path are skipped.
                if(requestToLoad.materialsToApplyTo.Count > 0)
                {
                    List<Material> allMaterials = requestToLoad.materialsToApplyTo;

                    AssetBundle assetBundle = wwwRequest.assetBundle;
                    
                    if(assetBundle == null)
                    {
                        Debug.Log("Unable to load asset bundle for: " + requestToLoad + " at URL: " + fullFileURL);
                    }
                    else
                    {
                        Texture2D toApply = (Texture2D)assetBundle.mainAsset;

                        foreach(Material toApplyTo in allMaterials)
                        {
                            toApplyTo.mainTexture = toApply;
                        }

                        // Unload(false) frees the bundle but keeps the loaded texture, which the
                        // materials still reference.
                        assetBundle.Unload(false);
                    }
                }
            }

            // Runs on success and failure alike, so the next request for this path starts a new
            // download.
            requestToLoad.materialsToApplyTo.Clear();
            pendingRequests.Remove(requestToLoad);
        }
    }

    protected IEnumerator CoroutineLoadAudioResourceFromFile(PendingAudioResourceRequest requestToLoad)
    {
        string convertedFile = ConvertResourceFileNameToAssetBundleName(requestToLoad.resourcePath);
        string fullFileURL = GetURLForResourceSetting() + convertedFile + ".unity3d";
        int assetBundleVersion = kDefaultAssetBundle;
        string resourceManifestName = requestToLoad.resourcePath + ".unity3d";

        if(resourceManifest.ContainsKey(resourceManifestName) == true)
        {
            assetBundleVersion = resourceManifest[resourceManifestName];
        }
        else
        {
            Debug.Log("Warning Asset: " + resourceManifestName + " File Not Found");
        }

        using(WWW wwwRequest = WWW.LoadFromCacheOrDownload(fullFileURL, assetBundleVersion))
        {
            while(wwwRequest.isDone == false)
            {
                yield return null;
            }

            if(wwwRequest.error != null)
            {
                Debug.Log("Error Downloading URL: " + wwwRequest.error + " Asset Bundle: " + requestToLoad.resourcePath);
            }
            else
            {
                AssetBundle assetBundle = wwwRequest.assetBundle;
                    
                if(assetBundle == null)
                {
                    Debug.Log("Unable to load asset bundle for: " + requestToLoad + " at URL: " + fullFileURL);
                }
                else
                {
                    // Unloading with false keeps the clip usable after the bundle is released.
                    requestToLoad.loadedClip = (AudioClip)assetBundle.mainAsset;
                    assetBundle.Unload(false);
                }
            }

            // Loaded, or failed with no clip: the caller stops waiting either way
            pendingAudioRequests.Remove(requestToLoad);
            requestToLoad.isLoaded = true;
        }
    }

    /// <summary>
    /// Each line is name;version, e.g. AncientOnes/Circle_Yig.unity3d;3 maps that file to version
    /// 3; a line without a semicolon maps its name to 0, and a repeated name keeps its last value.
    /// </summary>
    protected void LoadResourceManifest()
    {
        TextAsset manifestAsset = (TextAsset)Resources.Load(kManifestResourceFile);
        string[] rawLines = manifestAsset.text.Split('\n');
        string fileName = string.Empty;
        int assetVersion = 0;

        foreach(string rawLine in rawLines)
        {
            fileName = string.Empty;
            assetVersion = 0;
                        
            string[] rawData = rawLine.Split(';');

            if(rawData.Length <= 0) continue;
                            
            fileName = rawData[0];

            if(rawData.Length > 1)
            {
                assetVersion = int.Parse(rawData[1]);
            }

            resourceManifest[fileName] = assetVersion;
        }
    }
}
