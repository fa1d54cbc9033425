/*
 * Gives the same shadow effect with eight copies, one per direction in the order noted on texts.
 * Text changes go through SetText, which writes the original and every copy at once, so Update
 * does nothing.
 */
using UnityEngine;

public class TextShadowCopy8dir : MonoBehaviour
{
	public SpriteText originalText;
	
	public SpriteText[] texts; // 0: right > 1:top-right > 2:top > 3:top-left > 4:left > 5:bottom-left > 6:bottom > 7:bottom-right
	
	public bool useDefaultSpace;
	public float space = 1.0f;
	
	public float backDistance = 0.5f;
	
	float[] dx;
	float[] dy;

	
	public void SetText(string text)
	{
		originalText.Text = text;
		
		for(int i = 0; i < 8; ++i)
		{
			texts[i].Text = text;
		}
	}
	
	// Use this for initialization
	void Start () {
		if (!useDefaultSpace)
		{
			dx = new float[] { space, space, 0, -space, -space, -space, 0, space };
			dy = new float[] { 0, space, space, space, 0, -space, -space, -space };
		
		for (int i = 0; i < 8; ++i)
		{
			// These are local positions, relative to each copy's parent. For example, with space
			// 1, texts[1] goes to (1, 1, backDistance).
			texts[i].transform.localPosition = new Vector3(dx[i], dy[i], backDistance);
			
		}
		
		}
		for (int i = 0; i < 8; ++i)
		{
			texts[i].SetCharacterSize(originalText.characterSize);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
