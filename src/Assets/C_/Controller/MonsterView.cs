/*
 * Declares a view type that inherits all its behavior from TaskView unchanged.
 */
using UnityEngine;

public class MonsterView : TaskView {
}
