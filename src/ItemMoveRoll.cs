/*
 * Rocks the object about its z axis, stepping roll by zVal each frame and reversing once it passes
 * ±10 degrees.
 */
using UnityEngine;

public class ItemMoveRoll : MonoBehaviour {
	
	private float roll;
	private float zroll;
	public float zVal = 0.1f;
	
	void Start(){
		zroll = zVal;
	}
	void Update () {
		
		if(10f < roll){
			zroll = -zVal;
		}else if(roll < -10f){
			zroll = zVal;
		}
		
		roll = roll + zroll;
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x,transform.rotation.eulerAngles.y,roll);
		
	}
}
