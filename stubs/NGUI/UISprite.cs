// Stand-in for NGUI's UISprite (an atlas sprite widget). Not NGUI code: it only keeps the
// sprite name and the fill amount (1 = full).
using UnityEngine;

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}
