// Stand-in for the NGUI widgets of GameManager's HUD and panels; NGUI can't be had here. Nothing is
// drawn: each widget keeps the value that the scripts set, within the range the widget allows.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	float fill = 1;

	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UISlider : MonoBehaviour
{
	float current;

	public float value
	{
		get { return current; }
		set { current = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}

/// <summary>
/// A plain stand-in for the fade: playing forward shows the object at once (alpha 1), playing in
/// reverse hides it (alpha 0).
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float value;

	public void PlayForward()
	{
		value = 1;
	}

	public void PlayReverse()
	{
		value = 0;
	}
}
