/*
 * Unity component holding an animated-plane prefab and starting count; Start is empty.
 */
using UnityEngine;

public class IntroStoryPlaneManager : MonoBehaviour
{
	public GameObject prefabAnimatedPlane;
	public int numStartingPlanes;
	
	void Start()
	{
	}
}
