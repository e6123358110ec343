// Stand-in for NGUI's widgets: a label's text, a sprite's name, and the scale tween that the popups enable.
// Nothing draws them; the host's look command prints them.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

// The tween itself isn't played: the host sends its finishing callback by hand.
public class TweenScale : MonoBehaviour
{
}
