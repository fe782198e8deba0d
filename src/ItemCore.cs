/*
 * Holds an item's sprite, its integer type and a touched flag; SelectSprite swaps the sprite and
 * resizes it to pixel size.
 */
using UnityEngine;

public class ItemCore : MonoBehaviour {

	public UISprite image;
	
	private int _itemType;
	private bool _touchFlag;
	
	public void SelectSprite (string imageName){
		
		image.spriteName = imageName;
		image.MakePixelPerfect();
	}	
	
	public int ItemType{
		set{ _itemType = value;}
		get{return _itemType;}
	}
	public bool TouchFlag{
		set{ _touchFlag = value;}
		get{return _touchFlag;}
	}
	
	
}
