/*
 * Builds NGUI widgets from Resources prefabs as children of this object, and draws numbers as rows
 * of per-digit sprites. CreateUIItem places a prefab and, for buttons and sprites, sets the
 * sprite, optional depth and pixel-perfect size. displayScore calls it once per character, moving
 * right by each created sprite's width.
 */
using UnityEngine;

public class UIItemCreator : MonoBehaviour {
	public enum UIType{
    Panel,
    Button,
    Sprite,
    Lebel
	};
	public enum Depth{
    NormalUIElements,
    OverlapingUIElements,
    SecondLvlOverlappingUIElements,
    ThirdLvlOverlappingUIElements
	};
	public enum ScoreType{
    Score,
    HighScore,
    NinjaCoin,
    ItemUpPoint
	};

	public UIItemCreator(){}

	/// <summary>
	/// Returns the new child. Panel and Lebel only get positioned. An empty spriteName or eventName
	/// skips that setup, and a depth of 0 keeps the prefab's own depth.
	/// </summary>
	public GameObject CreateUIItem(string resLocation, Vector3 Position, UIType type,
	                               string spriteName = "",string eventName = "", int depth = 0){
    GameObject Copy = NGUITools.AddChild(gameObject,Resources.Load(resLocation) as GameObject);
    Copy.transform.localPosition = Position;

    if(type == UIType.Button){
      if(spriteName != string.Empty){
        UIImageButton UIbutton = Copy.GetComponent<UIImageButton>();
				UISprite UIsprite = Copy.GetComponentInChildren<UISprite>();
				UIsprite.spriteName = spriteName;
				// All three states share one image, so the button looks the same on hover and
				// press, except item_menu_buy, which gets its _pressed image.
				UIbutton.normalSprite = UIbutton.hoverSprite = UIbutton.pressedSprite = spriteName;
				if(spriteName == "item_menu_buy"){
					UIbutton.pressedSprite = spriteName + "_pressed";
				}
				if(depth != 0){
					UIsprite.depth = depth;
				}
				// MakePixelPerfect sizes the sprite to its image, and displayScore reads that
				// scale to space the digits.
				UIsprite.MakePixelPerfect();
			}
      if(eventName != string.Empty){
        // A click sends eventName as a message to this creator's GameObject, so the handler must
        // be on a component there.
        Copy.AddComponent("UIButtonMessage");
        UIButtonMessage buttonMessage = Copy.GetComponent<UIButtonMessage>();
        buttonMessage.target = gameObject;
        buttonMessage.functionName = eventName;
      }
    } else if(type == UIType.Panel){
    }else if(type == UIType.Sprite){
      if(spriteName != string.Empty){
        UISprite UIsprite = Copy.GetComponent<UISprite>();
        UIsprite.spriteName = spriteName;
        if(depth != 0){
          UIsprite.depth = depth;
        }
        UIsprite.MakePixelPerfect();
      }
    }else if(type == UIType.Lebel){
    }
    return Copy;
  }

	public void displayScore(string score,Vector3 initialScorePosition, ScoreType type){
		Vector3 originPosition = initialScorePosition;
		float spriteWidth = 0.0f;
		char[]  scoreSprites = score.ToCharArray();
    // Only objects tagged HighScore are removed before redrawing, so other score types stack on
    // earlier output.
    if(type == ScoreType.HighScore){
      GameObject[] objs_high = GameObject.FindGameObjectsWithTag("HighScore");
      foreach(GameObject obj_high in objs_high){
        Destroy(obj_high);
      }
    }
		
		for(int i = 0; i < scoreSprites.Length ;i++){
			string ScorePath = string.Empty;
			if(type == ScoreType.Score){
				ScorePath = "score" + scoreSprites[i];
			}else if(type == ScoreType.HighScore){
        ScorePath = "shiro_" + scoreSprites[i];
      }else if(type == ScoreType.NinjaCoin){
        ScorePath = "coin" + scoreSprites[i];;
      }else if(type == ScoreType.ItemUpPoint){
				ScorePath = "price" + scoreSprites[i];
			}
			if(type == ScoreType.ItemUpPoint){
				GameObject PointObj = CreateUIItem("UI/ItemUpPoint",new Vector3(originPosition.x + spriteWidth,originPosition.y,originPosition.z),
				                                     UIItemCreator.UIType.Sprite,ScorePath,string.Empty,2);
				// Widths accumulate: if the first digit is 20 wide, the second is placed at x+20,
				// and the third at x+20 plus the second's width.
				spriteWidth += PointObj.GetComponent<UISprite>().transform.localScale.x;
			}else if(type == ScoreType.Score){
				GameObject ScoreObj = CreateUIItem("UI/Score",new Vector3(originPosition.x + spriteWidth,originPosition.y,originPosition.z),
				                                   UIItemCreator.UIType.Button,ScorePath,string.Empty,0);
				// These prefabs are buttons whose UISprite sits on a child, hence
				// GetComponentInChildren.
				spriteWidth +=ScoreObj.GetComponentInChildren<UISprite>().transform.localScale.x;
			}else if(type == ScoreType.HighScore){
				GameObject ScoreObj = CreateUIItem("UI/HighScore",new Vector3(originPosition.x + spriteWidth,originPosition.y,originPosition.z),
				                                   UIItemCreator.UIType.Button,ScorePath,string.Empty,0);
				
				spriteWidth +=ScoreObj.GetComponentInChildren<UISprite>().transform.localScale.x;
			}else if(type == ScoreType.NinjaCoin){
				GameObject CoinObj = CreateUIItem("UI/Coin",new Vector3(originPosition.x + spriteWidth,originPosition.y,originPosition.z),
				                                  UIItemCreator.UIType.Button,ScorePath,string.Empty,0);
				spriteWidth += CoinObj.GetComponentInChildren<UISprite>().transform.localScale.x;
			}
		}
	}
}
