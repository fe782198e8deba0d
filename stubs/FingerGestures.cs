// Stand-in for FingerGestures (the touch-input library): the finger-down event and the toolbox
// base class, written from what src/ calls.
using UnityEngine;

public static class FingerGestures
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);

	public static event FingerDownEventHandler OnFingerDown;

	/// <summary>Raised for each tap by the touch layer (the start program).</summary>
	public static void RaiseFingerDown(int fingerIndex, Vector2 fingerPos)
	{
		if (OnFingerDown != null) OnFingerDown(fingerIndex, fingerPos);
	}
}

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	public class Message
	{
		public string methodName;
		public Message(string methodName) { this.methodName = methodName; }
	}

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	/// <summary>Sends the message's method name to this object, with this component as its argument.</summary>
	protected bool Send(Message message)
	{
		gameObject.SendMessage(message.methodName, this);
		return true;
	}
}
