using System.Collections.Generic;
using UnityEngine;

public class SparkleBlastView : MonoBehaviour {
	
	private const float kDebugOffset = -0.1f;
	
	#region Public Interface
	/// <summary>
	/// The prefab must carry a SparkleBlastView component.
	/// </summary>
	public static void CreateSparkleBlast(GameObject prefabCreate, Color tintColor, Vector3 worldPos)
	{
		// Spawn the prefab
		GameObject cloned = (GameObject)GameObject.Instantiate(prefabCreate);
		SparkleBlastView view = cloned.GetComponent<SparkleBlastView>();
		// Modify the colors. Multiplies the colors with each value in the existing array
		view.SetParticleColor(tintColor);
		// move it to where it should be spawning
		// Push the modifier to the effect so it cant get caught up with the board
		Vector3 debugPos = worldPos;
		// Moves the effect 0.1 toward negative z so it is not caught in the board's plane.
		debugPos.z += kDebugOffset;
		cloned.transform.position = debugPos;
		// done
	}
	
	public void SetParticleColor(Color tintColor)
	{
		// tint everything
		ParticleAnimator particle = this.gameObject.GetComponent<ParticleAnimator>();
		// Without a ParticleAnimator the prefab's colours are left unchanged.
		if(particle)
		{
			List<Color> cols = new List<Color>();
			foreach(Color curColor in particleColors){
				// Component-wise product. For example, (1,1,1,0.4) tinted (1,0,0,1) gives
				// (1,0,0,0.4).
				cols.Add(curColor * tintColor);
			}
			particle.colorAnimation = cols.ToArray();
		}
	}
	#endregion
	
	#region Private Members
	private Color[] particleColors = {new Color(1f,1f,1f,0.4f),
									 new Color(1f,1f,1f,0.706f),
									 new Color(0.58f,0.58f,0.58f,1f),
									 new Color(0.2f,0.2f,0.2f,0.706f),
									 new Color(0,0,0,0.04f)};
	#endregion
}
