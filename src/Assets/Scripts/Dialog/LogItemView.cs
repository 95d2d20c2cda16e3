/*
 * Exposes the text label that one log entry view displays.
 */
using UnityEngine;

public class LogItemView : MonoBehaviour {

    public SpriteText textLabel;
}
