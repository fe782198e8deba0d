/*
 * Records a long press's finger and position, then notifies event subscribers and sends the
 * configured message; RaiseLongPress always reports success.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/LongPress")]
public class TBLongPress : TBComponent
{
	public Message message = new Message("OnLongPress");

	public event EventHandler<TBLongPress> OnLongPress;

	public bool RaiseLongPress(int fingerIndex, Vector2 fingerPos)
	{
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		// raise event
		if (OnLongPress != null)
			OnLongPress(this);

		Send(message);
	
		return true;
	}
}
