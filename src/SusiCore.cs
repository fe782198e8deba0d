/*
 * Holds a character object's sprite, type and touched flag; SelectSprite records the sprite name
 * so TouchReaction can later show its re_ prefixed variant.
 */
using UnityEngine;

public class SusiCore : MonoBehaviour {
	
	public UISprite image;
	public UISprite guruguru;
	
	private int _charaType;
	
	
	private string _spriteName;
	
	private bool _touchFlag;
	
	public void SelectSprite (string imageName){
		
		image.spriteName = imageName;
		image.MakePixelPerfect();
		
		_spriteName = imageName;
	}	
	
	public string SpriteName{
		get{
			return _spriteName;
		}
	}
	
	public bool TouchFlag{
		
		set{
			_touchFlag = value;
		}
		get{
			return _touchFlag;
		}
		
	}
	
	/// <summary>
	/// Depends on SelectSprite having run first, since the swapped name is built from the stored
	/// _spriteName; guruguru is hidden.
	/// </summary>
	public void TouchReaction(){
		
		guruguru.enabled = false;
		image.spriteName = "re_" + _spriteName;
		image.MakePixelPerfect();
		
	}
	
	public void SetCharaType(int charaType){
		
		_charaType = charaType;
		
	}
	
	public int GetCharaType(){
		
		return _charaType;
		
	}
	
	
}
