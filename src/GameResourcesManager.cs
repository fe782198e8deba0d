/*
 * Holds the shared game prefabs. Init loads eight assets from Resources into fields, and the
 * read-only properties hand them out. RemoveResources drops every reference, unloads unused assets
 * and runs a garbage collection. Generator and ComboManager read these prefabs in their Awake, so
 * Init has to run before they start or they receive null.
 */
using UnityEngine;


public class GameResourcesManager : MonoBehaviour
{
	GameObject _character;
	GameObject _item;
	GameObject _itemIcon;
	GameObject _itemNotice;
	GameObject _combo;
	GameObject _characterTouchEffect;
	GameObject _itemTouchEffect;
	GameObject _circleEffect;
	
	/// <summary>
	/// Resources.Load returns null for a path that isn't found, and the cast keeps that null.
	/// </summary>
	public void Init ()
	{
		_character = (GameObject)Resources.Load ("Character");
		_item = (GameObject)Resources.Load ("Game/Item");
		_itemIcon = (GameObject)Resources.Load ("Game/ItemIcon");
		_itemNotice = (GameObject)Resources.Load ("Game/ItemNotice");
		_combo = (GameObject)Resources.Load ("Game/Combo");
		_characterTouchEffect = (GameObject)Resources.Load ("Effect/CharacterTouchEffect");
		_itemTouchEffect = (GameObject)Resources.Load ("Effect/ItemTouchEffect");
		_circleEffect = (GameObject)Resources.Load ("Effect/CircleEffect");
	}
	
	/// <summary>
	/// The fields are cleared first so that these prefabs are no longer referenced from here when
	/// UnloadUnusedAssets runs.
	/// </summary>
	public void RemoveResources ()
	{
		_character = null;
		_item = null;
		_itemIcon = null;
		_itemNotice = null;
		_combo = null;
		_characterTouchEffect = null;
		_itemTouchEffect = null;
		_circleEffect = null;
		
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}
	
	/// <summary>
	/// Each property returns null before Init and after RemoveResources.
	/// </summary>
	public GameObject Character {
		get {
			return _character;
		}
	}
	
	public GameObject Item {
		get {
			return _item;
		}
	}
	
	public GameObject ItemIcon {
		get {
			return _itemIcon;
		}
	}
	
	public GameObject ItemNotice {
		get {
			return _itemNotice;
		}
	}
	
	public GameObject Combo {
		get {
			return _combo;
		}
	}
	
	public GameObject CharacterTouchEffect {
		get {
			return _characterTouchEffect;
		}
	}
	
	public GameObject ItemTouchEffect {
		get {
			return _itemTouchEffect;
		}
	}
	
	public GameObject CircleEffect {
		get {
			return _circleEffect;
		}
	}
}
