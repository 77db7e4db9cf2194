/*
 * Adds nothing to ItemAnimator and behaves exactly like it under another component type.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuAnimator : ItemAnimator {

}
