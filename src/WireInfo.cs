/*
 * Pairs a wire's game object with its WireType, set in the constructor.
 */
using UnityEngine;

public class WireInfo{
	public GameObject objWire;
	public WireType wireType;
	public WireInfo(GameObject objWire, WireType wireType){
		this.objWire = objWire;
		this.wireType = wireType;
	}
}
