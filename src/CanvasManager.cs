/*
 * Holds inspector references to the UI parent and the menu, in-game and shared canvases.
 */
using UnityEngine;
using UnityEngine.UI;


public class CanvasManager : MonoBehaviour
{
	public Transform UI_Parent;
	public GameObject objCanvasMenu;
	public GameObject objCanvasIngameMenu;
	public GameObject objCanvasShared;


    void Awake()
    {
    }
}
