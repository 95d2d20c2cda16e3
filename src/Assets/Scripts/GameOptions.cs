/*
 * Keeps four flags recording whether each help video has been watched, and mirrors every change
 * into PreviewLabs.PlayerPrefs as the integer 1 or 0. The first read of Instance builds the single
 * object, and its constructor loads the stored flags, so the getters start from the saved state.
 * Each setter, and the reset, writes the new value straight to the prefs store along with the
 * field.
 */
using PreviewLabs;

public class GameOptions {
			
	/// <summary>
	/// Each flag has its own key; renaming a key makes earlier saved values unreachable, so that
	/// video would load as not watched.
	/// </summary>
	private const string kKeyVideo1Watched = "ES_HelpVideo1Watched";
	private const string kKeyVideo2Watched = "ES_HelpVideo2Watched";
	private const string kKeyVideo3Watched = "ES_HelpVideo3Watched";
	private const string kKeyVideo4Watched = "ES_HelpVideo4Watched";
		
	/// <summary>
	/// Built on first access; the constructor's load means no separate initialise call is needed.
	/// </summary>
	public static GameOptions Instance {
		get {
			if(myInstance == null) 
			{
				myInstance = new GameOptions();
			}
			
			return myInstance;			
		}		
	}
	static GameOptions myInstance;
	
	public bool HelpVideo1Watched
	{
		get { return helpVideo1Watched; }
		// Goes through SetHelpVideo1Watched so the stored value changes together with the field.
		set { SetHelpVideo1Watched(value); }
	}
	bool helpVideo1Watched = false;
	
	public bool HelpVideo2Watched
	{
		get { return helpVideo2Watched; }
		set { SetHelpVideo2Watched(value); }
	}
	bool helpVideo2Watched = false;
	
	public bool HelpVideo3Watched
	{
		get { return helpVideo3Watched; }
		set { SetHelpVideo3Watched(value); }
	}
	bool helpVideo3Watched = false;
	
	public bool HelpVideo4Watched
	{
		get { return helpVideo4Watched; }
		set { SetHelpVideo4Watched(value); }
	}
	bool helpVideo4Watched = false;
	
	public GameOptions () {
		LoadFromPlayerPrefs();
	}
	
	/// <summary>
	/// Clears the flags both in memory and in the store, so a later load also reads all four as not
	/// watched.
	/// </summary>
	public void ResetAllHelpVideosWatched ()
	{
		SetHelpVideo1Watched(false);
		SetHelpVideo2Watched(false);
		SetHelpVideo3Watched(false);
		SetHelpVideo4Watched(false);
	}
	
	/// <summary>
	/// True is stored as 1 and false as 0, matching the == 1 test in LoadFromPlayerPrefs.
	/// </summary>
	protected void SetHelpVideo1Watched (bool wasWatched)
	{
		helpVideo1Watched = wasWatched;
		
		if (helpVideo1Watched)
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo1Watched, 1);
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo1Watched, 0);
		}
	}
	
	protected void SetHelpVideo2Watched (bool wasWatched)
	{
		helpVideo2Watched = wasWatched;
		
		if (helpVideo2Watched)
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo2Watched, 1);
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo2Watched, 0);
		}
	}
	
	protected void SetHelpVideo3Watched (bool wasWatched)
	{
		helpVideo3Watched = wasWatched;
		
		if (helpVideo3Watched)
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo3Watched, 1);
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo3Watched, 0);
		}
	}
	
	protected void SetHelpVideo4Watched (bool wasWatched)
	{
		helpVideo4Watched = wasWatched;
		
		if (helpVideo4Watched)
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo4Watched, 1);
		}
		else
		{
			PreviewLabs.PlayerPrefs.SetInt(kKeyVideo4Watched, 0);
		}
	}
	
	/// <summary>
	/// A missing key falls back to 0, so a fresh install reads all four as not watched; any stored
	/// value other than 1 also reads as false.
	/// </summary>
	protected void LoadFromPlayerPrefs ()
	{
		helpVideo1Watched = PreviewLabs.PlayerPrefs.GetInt(kKeyVideo1Watched, 0) == 1; //not watched = 0
		helpVideo2Watched = PreviewLabs.PlayerPrefs.GetInt(kKeyVideo2Watched, 0) == 1; //not watched = 0
		helpVideo3Watched = PreviewLabs.PlayerPrefs.GetInt(kKeyVideo3Watched, 0) == 1; //not watched = 0
		helpVideo4Watched = PreviewLabs.PlayerPrefs.GetInt(kKeyVideo4Watched, 0) == 1; //not watched = 0
	}

}
