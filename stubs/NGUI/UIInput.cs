// Stand-in for NGUI's UIInput (a text entry field). Not NGUI code: value and text are the same
// string.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value;

	public string text
	{
		get { return value; }
		set { this.value = value; }
	}
}
