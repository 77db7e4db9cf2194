/*
 * Defines a MonoBehaviour whose Start and Update are both empty.
 */
using UnityEngine;

public class ElectricPanelItem : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
