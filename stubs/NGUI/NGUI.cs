// Stand-in for the NGUI widgets the game uses. A widget shows its sprite or text; a press or a drag
// reaches its handler only through an enabled BoxCollider on an active button, as NGUI's touches do,
// and a button sends its handler's name to its target like NGUI's UIButtonMessage.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public GameObject target;
	public string functionName;

	/// <summary>Sends functionName, with this button's object, to the target; false where it can't be touched.</summary>
	public bool Press()
	{
		if (!isEnabled || !Touchable(this))
		{
			return false;
		}
		target.SendMessage(functionName, gameObject);
		return true;
	}

	public static bool Touchable(Component widget)
	{
		BoxCollider box = widget.GetComponent<BoxCollider>();
		return widget.gameObject.activeInHierarchy && box != null && box.enabled;
	}
}

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public float scrollValue;
	public UISprite foreground;
	public OnDragFinished onDragFinished;

	/// <summary>Drags the thumb to value (0 to 1) and lets go.</summary>
	public bool Drag(float value)
	{
		if (!UIButton.Touchable(this))
		{
			return false;
		}
		scrollValue = Clamp01(value);
		if (onDragFinished != null)
		{
			onDragFinished();
		}
		return true;
	}

	private static float Clamp01(float value)
	{
		return value < 0f ? 0f : (value > 1f ? 1f : value);
	}
}
