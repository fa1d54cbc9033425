/*
 * Builds an outline-style shadow around a SpriteText from four copies offset left, right, up and
 * down. Start can place the copies `space` units from the original and `backDistance` further
 * along z, and gives them the original's character size. Update then copies the original's text to
 * them every frame.
 */
using UnityEngine;

public class TextShadowCopy : MonoBehaviour
{
	public SpriteText originalText;
	public SpriteText leftText;
	public SpriteText rightText;
	public SpriteText topText;
	public SpriteText botText;
	
	public bool useDefaultSpace;
	public float space;
	
	public float backDistance = 0.1f;

	// Use this for initialization
	void Start () {
		// When useDefaultSpace is true, the copies keep the positions they already have in the
		// scene.
		if (!useDefaultSpace)
		{
			Vector3 orgPos = originalText.transform.position;
			leftText.transform.position = new Vector3(orgPos.x - space, orgPos.y, orgPos.z + backDistance);
			rightText.transform.position = new Vector3(orgPos.x + space, orgPos.y, orgPos.z + backDistance);
			topText.transform.position = new Vector3(orgPos.x, orgPos.y + space, orgPos.z + backDistance);
			botText.transform.position = new Vector3(orgPos.x, orgPos.y - space, orgPos.z + backDistance);
		}
			
		leftText.SetCharacterSize(originalText.characterSize);
		rightText.SetCharacterSize(originalText.characterSize);
		topText.SetCharacterSize(originalText.characterSize);
		botText.SetCharacterSize(originalText.characterSize);
	}
	
	// Update is called once per frame
	void Update () {
		leftText.Text = originalText.Text;
		rightText.Text = originalText.Text;
		topText.Text = originalText.Text;
		botText.Text = originalText.Text;
	}
}
