// Stand-in for the EZ GUI widgets: only what the game's scripts call.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public float characterSize = 1;

	public void SetCharacterSize(float size) { characterSize = size; }
}

public class SimpleSprite : MonoBehaviour { }

public class EzGUITextField : MonoBehaviour
{
	public string text = "";
}
