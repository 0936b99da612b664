// Stand-in for NGUI's UIButton and UIButtonMessage: whether a button takes touches, and the message a touch sends.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnPress,
		OnRelease,
		OnDrag,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	private void OnClick()
	{
		Send(Trigger.OnClick);
	}

	private void OnPress(bool isPressed)
	{
		Send(isPressed ? Trigger.OnPress : Trigger.OnRelease);
	}

	private void OnDrag(Vector2 delta)
	{
		Send(Trigger.OnDrag);
	}

	private void Send(Trigger happened)
	{
		if (!enabled || happened != trigger || string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject);
	}
}
