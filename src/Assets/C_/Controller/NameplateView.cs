/*
 * Drives the location nameplate, a singleton found by tag that shows either a portal or a normal
 * toggle button for the loaded location along with its name. The toggle handlers record the
 * pressed state and raise StateChanged unless ignoreMessages is set. Code that changes the toggle
 * itself sets that flag briefly so its own changes raise nothing.
 */
using UnityEngine;

public class NameplateView : MonoBehaviour
{
	private static NameplateView myInstance;

	public UIStateToggleBtn buttonNormal;
	public UIStateToggleBtn buttonPortal;
	public SpriteText       textTitle;
	public TentacleView     tentacleView;
	
	protected UIStateToggleBtn currentButton;
	protected bool             ignoreMessages;
	protected bool             isDepressed;

	#region Getters

	/// <summary>
	/// Looked up by the "Nameplate" tag on first access and cached.
	/// </summary>
	public static NameplateView Instance {
		get {
			if (myInstance == null) {
				myInstance = GameObject.FindGameObjectWithTag("Nameplate").GetComponent<NameplateView>();
			}
			
			return myInstance;
		}		
	}
	
	/// <summary>
	/// Disabling turns off both buttons and makes the toggle handlers skip StateChanged.
	/// </summary>
	public bool InputAllowed {
		get { return !ignoreMessages;}
		set {
			buttonNormal.controlIsEnabled = value;
			buttonPortal.controlIsEnabled = value;
			ignoreMessages                = !value;
		}
	}
	
	public bool ButtonDepressed {
		get { return isDepressed; }
	}
	
	#endregion
	
	#region Actions
	
	public  delegate void NameplateDelegate();
	
	/// <summary>
	/// Starts with an empty handler, so raising it never needs a null check.
	/// </summary>
	public  event NameplateDelegate StateChanged = delegate() {};
	
	#endregion
	
	#region External Entry Points

	public void LoadLocation(Location toLoad) {
		bool wasIgnoring = ignoreMessages;
		ignoreMessages = true;
		if (toLoad.IsOtherWorld) {
			buttonPortal.gameObject.SetActiveRecursively(true);
			buttonNormal.gameObject.SetActiveRecursively(false);
			currentButton = buttonPortal;
		} else {
			buttonPortal.gameObject.SetActiveRecursively(false);
			buttonNormal.gameObject.SetActiveRecursively(true);
			currentButton = buttonNormal;
		}
		textTitle.Text = toLoad.Name;
		
		// Carries the pressed state over to whichever button is now current.
		SetButtonDepressed(isDepressed);
		
		ignoreMessages = wasIgnoring;
	}
	
	public void StateToggledPortal() {
		// StateNum 1 is the pressed state, matching SetToggleState(1) in SetButtonDepressed.
		isDepressed = currentButton.StateNum == 1;
		if (!ignoreMessages) {
			StateChanged();
		}
	}
	
	public void StateToggledNormal() {
		isDepressed = currentButton.StateNum == 1;
		if (!ignoreMessages) {
			StateChanged();
		}
	}
	
	public void HideNameplate(bool isAnimated) {
		if (isAnimated) {
			AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(1,1,1), new Vector3(0,0,1), EZAnimation.linear, 0.5f);
		} else {
			// The instant hide releases the button and raises StateChanged directly, even while
			// ignoreMessages is set.
			SetButtonDepressed(false);
			StateChanged();
			gameObject.transform.localScale = new Vector3(0,0,1);
		}
	}
	
	public void ShowNameplate(bool isAnimated) {
		if (isAnimated) {
			AnimateScale.Do(gameObject, EZAnimation.ANIM_MODE.FromTo, new Vector3(0,0,1), new Vector3(1,1,1), EZAnimation.linear, 0.5f);
		} else {
			gameObject.transform.localScale = new Vector3(1,1,1);
		}
	}
	
	public void SetTentaclesVisible(bool isVisible, bool withAudio) {
		if (isVisible) {
			// The sound plays only when withAudio is set and Show or Hide returns true.
			if (tentacleView.Show() && withAudio) {
				AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayTerrorAppears);
			}
		} else {
			if (tentacleView.Hide() && withAudio) {
				AudioManager.Instance.PlaySFx(AudioManager.Instance.locationPlayTerrorDisappears);
			}
		}
	}
	
	/// <summary>
	/// Needs currentButton, which LoadLocation sets.
	/// </summary>
	public void SetButtonDepressed(bool isDown) {
		bool wasIgnoring = ignoreMessages;
		ignoreMessages = true;
		if (isDown) {
			currentButton.SetToggleState(1);
		} else {
			currentButton.SetToggleState(0);
		}
		isDepressed    = isDown;
		ignoreMessages = wasIgnoring;
	}
	
	#endregion
}
