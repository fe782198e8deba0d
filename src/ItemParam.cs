/*
 * Holds per-level tables for three item kinds, five entries each, plus two unlock values;
 * ItemRatio picks one kind's ratio table by name.
 */
using UnityEngine;

public class ItemParam : MonoBehaviour
{
	//醤油：感度の上昇　ポイント上昇
	//味噌：スピードの低下
	//箸：当たり判定の拡大
	//ガリ：逃走の阻止
	//お茶：回避率の上昇
	
	public int OcyaUnlockPoint = 500;
	public int GariUnlockPoint = 500;
	
	public int[] ShoyuLevelPoint = { 300, 800, 1800, 3800, 7000} ;
    public int[] ShoyuLevelRatioUp = { 0, 3, 6, 9, 10} ;
    public float[] ShoyuLevelTime = { 5f, 6f, 6.5f, 7f, 8f} ;
	public int[] ShoyuLevelEffect = { 2, 2, 2, 2, 2} ;

	public int[] MisoLevelPoint = { 300, 800, 1800, 3800, 7000} ;
    public int[] MisoLevelRatioUp = { 0, 5, 9, 12, 14};
    public float[] MisoLevelTime = { 5f, 6f, 6.5f, 7f, 8f} ;
	public float[] MisoLevelEffect = { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f};

	public int[] HashiLevelPoint = { 300, 800, 1800, 3800, 7000};
    public int[] HashiLevelRatioUp = { 0, 5, 9, 12, 14};
    public float[] HashiLevelTime = { 5f, 6f, 7f, 7f, 8f};
	public float[] HashiLevelEffect = { 220f, 240f, 250f, 280f , 280f};

	
	/// <summary>
	/// Returns the field's own array, so changes made by a caller alter this component's table;
	/// names other than shoyu, miso and hashi give null.
	/// </summary>
	public int[] ItemRatio(string itemName){
		
		switch(itemName){
		case "shoyu": return ShoyuLevelRatioUp;
		case "miso": return MisoLevelRatioUp;
		case "hashi": return HashiLevelRatioUp;	
		}
		return null;
	}
	
}
