/*
 * Holds Inspector references to an Ancient One sprite and task view; its Start and Update methods
 * do nothing.
 */
using UnityEngine;
using PreviewLabs;

public class AncientOnePlayView : MonoBehaviour
{
    public PackedSprite imageAncientOneSprite;
    public TaskView ancientOneTaskView;
    
    private void Start()
    {
    }
    
    private void Update()
    {
    }
}
