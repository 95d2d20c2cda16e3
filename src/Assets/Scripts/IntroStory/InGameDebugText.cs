/*
 * Unity component with a static instance field and a LogTextLine method whose body is empty.
 */
using UnityEngine;

public class InGameDebugText : MonoBehaviour
{
    private static InGameDebugText myInstance;
		
	
	public void LogTextLine(string toLog)
	{
	}
}
