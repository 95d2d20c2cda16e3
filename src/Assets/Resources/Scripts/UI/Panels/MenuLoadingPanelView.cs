using UnityEngine;


public class MenuLoadingPanelView : MonoBehaviour
{
    public MenuLoadingPanelView()
    {
    }
}
