/*
 * Scales this object to cover the view of an assigned camera at the object's current distance from
 * it, once at startup, with a small margin on each axis.
 */
using UnityEngine;

public class VignetteView : MonoBehaviour 
{
	public Camera cameraToFitTo;

	// Called before first Update
	void Start () 
	{
		// Fit to screen
		if (cameraToFitTo==null)
		{
			Debug.Log("VignetteView - Object: " + this.name + " does not have camera for fitting apsect ratio to");
			return;
		}
		// Both corners are projected at the object's distance from the camera. Each scale axis is
		// half the visible span plus 0.2, so a 10-unit-wide view gives an x scale of 5.2.
		Vector3 bottomOverlayScreenLeft=cameraToFitTo.ViewportToWorldPoint(new Vector3(0,0,(transform.position-cameraToFitTo.transform.position).magnitude));
		Vector3 bottomOverlayScreenRight=cameraToFitTo.ViewportToWorldPoint(new Vector3(1,1,(transform.position-cameraToFitTo.transform.position).magnitude));

		Vector3 bottomOverlayArea=new Vector3();
		bottomOverlayArea.x=(bottomOverlayScreenRight.x-bottomOverlayScreenLeft.x)/2.0f + 0.2f;
		bottomOverlayArea.y=(bottomOverlayScreenRight.y-bottomOverlayScreenLeft.y)/2.0f + 0.2f;
		bottomOverlayArea.z=1.0f;
		gameObject.transform.localScale=bottomOverlayArea;
	}
}
