/*
 * Plays full-screen mobile movies on a persistent singleton. PlayVideo saves the camera position,
 * music phase and sound-effects setting, then starts a coroutine chain that plays the file. The
 * chain fires VideoWillReturn, restores the saved state, then fires Done. VideoWillStart,
 * VideoWillReturn and Done let other objects react to each stage.
 */
using UnityEngine;
using System.Collections;

public class VideoCanvasView : MonoBehaviour 
{
	public enum VideoType
	{
		Intro=0,
		Victory,
		Loss,
		HowToPlay1,
		HowToPlay2,
		HowToPlay3,
		HowToPlay4,
	}

	/// <summary>
	/// Cached on first access to Instance, which looks up the object tagged with kTag.
	/// </summary>
	private static VideoCanvasView myInstance;
	public UIButton loadingButton;

	public delegate void VideoCanvasDelegate();
	/// <summary>
	/// Each event starts with an empty handler, so invoking it without subscribers does not hit a
	/// null delegate.
	/// </summary>
	public event VideoCanvasDelegate Done=new VideoCanvasDelegate(delegate {return;});
	public event VideoCanvasDelegate VideoWillStart=new VideoCanvasDelegate(delegate {return;});
	public event VideoCanvasDelegate VideoWillReturn=new VideoCanvasDelegate(delegate {return;});
	
	protected AudioManager.AudioMusicPhase musicPhaseToReturnTo;
	protected Vector3 cameraPosToReturnTo;
	protected bool playingMovie;

	public GameObject canvasBG;
	public GameObject screenArea;
	protected bool videoStarted;
	protected bool soundEffectsWhenDone;

	public static string kTag="VideoCanvas";
	public static VideoCanvasView Instance
	{
		get
		{
			if (myInstance==null)
			{
				myInstance=GameObject.FindGameObjectWithTag(kTag).GetComponent<VideoCanvasView>();
			}
			return(myInstance);
		}
	}
	/// <summary>
	/// True from the start of PlayVideo until after Done has been raised.
	/// </summary>
	public bool PlayingMovie
	{
		get
		{
			return(playingMovie);
		}
	}
	void Start() 
	{
		// Keeps the canvas alive across scene loads, so the cached instance and any coroutine in
		// progress survive a scene change.
		DontDestroyOnLoad(this.gameObject);
		screenArea.SetActiveRecursively(false);

		loadingButton.controlIsEnabled=false;
	}

	public void Update()
	{
	}
	
	public void MoveToCanvas()
	{
		cameraPosToReturnTo=Camera.mainCamera.transform.position;
		Camera.mainCamera.transform.position=this.transform.position;
	}
	/// <summary>
	/// The saved camera position, music phase and sound-effects flag must be captured here.
	/// CoroutineMobileVideoDone writes them back when the movie ends.
	/// </summary>
	public void PlayVideo(VideoType vidToPlay)
	{
		playingMovie=true;
		MoveToCanvas();
		
		// Turn off music
		musicPhaseToReturnTo=AudioManager.Instance.CurrentMusicPhase;
		AudioManager.Instance.PlayMusic(AudioManager.AudioMusicPhase.Off);
		
		// Remember sound effects setting
		soundEffectsWhenDone=AudioManager.Instance.SFxEnabled;


		VideoWillStart();
		// Every video type goes through this coroutine, whatever the platform.
		StartCoroutine(PlayVideoAndroid(vidToPlay));
	}
	protected IEnumerator PlayVideoiOS(VideoType toPlay)
	{
		yield return null;
		StartCoroutine(CoroutineMobileVideoDone());
	}

	protected IEnumerator PlayVideoAndroid(VideoType toPlay)
	{
		yield return new WaitForSeconds(0.25f);
		string fileToPlay=string.Empty;
		// Full controls are the default and apply to the how-to-play videos. Intro, victory and
		// loss switch to cancel-on-touch.
		iPhoneMovieControlMode controlMode=iPhoneMovieControlMode.Full;
		switch (toPlay)
		{
		case VideoType.Intro:
			fileToPlay="es_intro.mp4";
			controlMode=iPhoneMovieControlMode.CancelOnTouch;
			break;
		case VideoType.Victory:
			fileToPlay="es_win.mp4";
			controlMode=iPhoneMovieControlMode.CancelOnTouch;
			break;
		case VideoType.Loss:
			fileToPlay="es_loss.mp4";
			controlMode=iPhoneMovieControlMode.CancelOnTouch;
			break;
		case VideoType.HowToPlay1:
			fileToPlay="es_h2p1.mp4";
			break;
		case VideoType.HowToPlay2:
			fileToPlay="es_h2p2.mp4";
			break;
		case VideoType.HowToPlay3:
			fileToPlay="es_h2p3.mp4";
			break;
		case VideoType.HowToPlay4:
			fileToPlay="es_h2p4.mp4";
			break;
		}
		// The file is read from the persistent data path. For example, Victory resolves to that
		// path plus "/es_win.mp4".
		string fullURL=Application.persistentDataPath + "/" + fileToPlay;
		iPhoneUtils.PlayMovieURL(fullURL,new Color(0,0,0,1), controlMode);
		// Waits two seconds after the play call before the restore sequence begins.
		yield return new WaitForSeconds(2.0f);
		StartCoroutine(CoroutineMobileVideoDone());
	}

	protected IEnumerator CoroutineMobileVideoDone()
	{
		yield return new WaitForSeconds(0.25f);
		// Listeners get VideoWillReturn 1.5 seconds before the camera moves back and audio
		// resumes.
		VideoWillReturn();
		yield return new WaitForSeconds(1.5f);
		Camera.mainCamera.transform.position=cameraPosToReturnTo;
		AudioManager.Instance.PlayMusic(musicPhaseToReturnTo);
		AudioManager.Instance.SFxEnabled=soundEffectsWhenDone;
		Done();
		// The flag is cleared only after Done handlers have run, so they still see PlayingMovie as
		// true.
		playingMovie=false;
	}
	protected IEnumerator PlayVideoDesktop(VideoType toPlay)
	{
		yield return null;
	}

	protected IEnumerator StopVideoDesktop()
	{
		playingMovie=false;
		yield return null;
	}

	/// <summary>
	/// Fits the screen area to the viewport at this object's distance, then shrinks one axis to
	/// match the video's aspect ratio.
	/// </summary>
	protected void SizeScreenToFitAspectRatio(VideoType toPlay)
	{
		float targetAspect=GetAspectRatioForVideoType(toPlay);
		float currentAspect=(float)Screen.width/(float)Screen.height;

		Camera cam=Camera.mainCamera;
		Vector3 bottomOverlayScreenLeft=cam.ViewportToWorldPoint(new Vector3(0,0,(transform.position-cam.transform.position).magnitude));
		Vector3 bottomOverlayScreenRight=cam.ViewportToWorldPoint(new Vector3(1,1,(transform.position-cam.transform.position).magnitude));

		Vector3 bottomOverlayArea=new Vector3();
		bottomOverlayArea.x=(bottomOverlayScreenRight.x-bottomOverlayScreenLeft.x)/2.0f;
		bottomOverlayArea.y=(bottomOverlayScreenRight.y-bottomOverlayScreenLeft.y)/2.0f;
		bottomOverlayArea.z=1.0f;
		Debug.Log("SizeScreenToFitAspect Video: " + targetAspect + " Screen:" + currentAspect);
		// A wider video on a narrower screen scales height by the ratio: 1.7778 on 1.3333 gives y
		// times 0.75. A narrower video on a wider screen sets x to y times the aspect: 1.3333 on
		// 1.7778 makes x equal 1.3333·y. Equal ratios keep the full half-extents.
		if (targetAspect>currentAspect)
		{
			bottomOverlayArea.y*=currentAspect/targetAspect;
		}
		else if (targetAspect<currentAspect)
		{
			bottomOverlayArea.x=bottomOverlayArea.y*targetAspect;
		}
		screenArea.transform.localScale=bottomOverlayArea;
	}
	
	/// <summary>
	/// Intro, victory and loss are treated as 16:9. All other types fall to 4:3.
	/// </summary>
	protected float GetAspectRatioForVideoType(VideoType vid)
	{
		switch (vid)
		{
		case VideoType.Intro:return(1.77777f);
		case VideoType.Victory:return(1.77777f);
		case VideoType.Loss:return(1.77777f);
		default:return(1.333333f);
		}

	}
}
