// Stand-in for the NGUI widgets: only what the game's scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount;
}
