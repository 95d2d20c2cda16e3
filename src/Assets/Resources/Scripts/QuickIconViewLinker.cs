/*
 * Restyles this object's PackedSprite in Awake from the sprite on prefabQuickIcon through CopyAll,
 * while keeping this object's own width, height, color and autoResize.
 */
using UnityEngine;

public class QuickIconViewLinker : MonoBehaviour 
{
	public GameObject prefabQuickIcon;
	
	private void Awake()
	{
		PackedSprite selfPS = this.gameObject.GetComponent<PackedSprite>();
		if(selfPS == null)
		{
			Debug.Log("Unable to update quickIconView link, object: " + this.name + " does not have a packed sprite component");
			return;
		}
			
		float oldW = selfPS.width;
		float oldH = selfPS.height;
		Color oldColor = selfPS.Color;
		bool oldAutoResize = selfPS.autoResize;
		PackedSprite prefabPS = prefabQuickIcon.GetComponent<PackedSprite>();
		// CopyAll can overwrite size, color and autoResize as well, so those were saved first and
		// are written back after it.
		selfPS.CopyAll(prefabPS);
		selfPS.height = oldH;
		selfPS.width = oldW;
		selfPS.SetSize(oldW, oldH);
		selfPS.SetColor(oldColor);
		selfPS.autoResize = oldAutoResize;
	}
	
}
