/*
 * Empty MonoBehaviour component with no fields, state or behaviour of its own.
 */
using UnityEngine;


public class MenuLoadingPanelView : MonoBehaviour
{
}
