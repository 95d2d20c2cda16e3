/*
 * Serializable help entry fields, so Unity can edit and save them.
 */
using UnityEngine;

[System.Serializable]
public class HelpItem
{
	public string Name;
	
	public bool isSubCatgory;
	
	public GameObject prefabPage;
	
	public string imageNamePath;
}
