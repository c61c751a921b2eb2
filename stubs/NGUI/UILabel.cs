// Stand-in for NGUI's UILabel (a text widget). Not NGUI code: it only keeps the text.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text;
}
