/*
 * Switches which entry of objCanvases is active, first deactivating the one it enabled before.
 */
using UnityEngine;

public class CanvasManager3D : MonoBehaviour {

	public GameObject[] objCanvases;

	public CanvasType3D curCanvasType;
	
	private GameObject curCanvas;

	public void DisableCanvas()
	{
		if(curCanvas != null)
		{
			curCanvas.SetActive(false);
		}
	}
	

	public void EnableCanvas(CanvasType3D canvasType)
	{
		if(curCanvas != null)
		{
			curCanvas.SetActive(false);
		}

		// The enum value is the array index, so objCanvases must be in CanvasType3D order; a value
		// past the end throws.
		curCanvas = objCanvases[(int)canvasType];	

		objCanvases[(int)canvasType].SetActive(true);
	}

}
