/*
 * Records a tap's finger and position, then notifies event subscribers and sends the configured
 * message.
 */
using UnityEngine;

[AddComponentMenu("FingerGestures/Toolbox/Tap")]
public class TBTap : TBComponent
{
	public enum TapMode
	{
		SingleTap,
		DoubleTap,
	}

	public TapMode tapMode = TapMode.SingleTap;
	public Message message = new Message("OnTap");

	public event EventHandler<TBTap> OnTap;

	public bool RaiseTap(int fingerIndex, Vector2 fingerPos)
	{
		// These are set before raising, so handlers read this tap's data.
		FingerIndex = fingerIndex;
		FingerPos = fingerPos;

		// raise event
		if (OnTap != null)
			OnTap(this);

		Send(message);

		return true;
	}

}
