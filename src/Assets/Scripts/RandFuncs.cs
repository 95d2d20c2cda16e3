using UnityEngine;

public class RandFuncs {
	// A random int from 0 up to, but not including, max
	public static int RndRange(int max)
	{
		return Random.Range(0, max);
	}
}
