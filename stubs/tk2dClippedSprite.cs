// Stand-in for 2D Toolkit's clipped sprite: it keeps the clip rectangle that the HP bars set. Nothing draws it.
using UnityEngine;

public class tk2dClippedSprite : MonoBehaviour
{
	public Rect ClipRect;
}
