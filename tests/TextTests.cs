/*
 * Checks the text shadow components: the four-shadow copy around a text, and the eight-direction
 * copy used for the countdown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TextTests : Game
{
	static SpriteText text() { return new GameObject("text").AddComponent<SpriteText>(); }

	static TextShadowCopy shadow(bool useDefaultSpace)
	{
		// Builds a shadow around an original text at (1, 2, 3) with character size 2, a spacing of
		// 0.5 and a back distance of 0.25.
		TextShadowCopy s = new GameObject("shadow").AddComponent<TextShadowCopy>();
		s.originalText = text();
		s.originalText.transform.position = new Vector3(1, 2, 3);
		s.originalText.characterSize = 2;
		s.leftText = text();
		s.rightText = text();
		s.topText = text();
		s.botText = text();
		s.useDefaultSpace = useDefaultSpace;
		s.space = 0.5f;
		s.backDistance = 0.25f;
		return s;
	}

	[Fact]
	public void fourShadowsSitAroundAndBehindAndFollowTheText()
	{
		Engine.clear();
		TextShadowCopy placed = shadow(false), kept = shadow(true);
		Engine.frame();
		SpriteText[] copies = { placed.leftText, placed.rightText, placed.topText, placed.botText };
		// Left and right move x by 0.5, top and bottom move y by 0.5, and every copy moves z back
		// by 0.25. With useDefaultSpace set, the left copy stays at the origin but still takes the
		// size.
		Assert.Equal(new[] { new Vector3(0.5f, 2, 3.25f), new Vector3(1.5f, 2, 3.25f), new Vector3(1, 2.5f, 3.25f), new Vector3(1, 1.5f, 3.25f) },
			copies.Select(c => c.transform.position));
		Assert.All(copies, c => Assert.Equal(2, c.characterSize));
		Assert.Equal(Vector3.zero, kept.leftText.transform.position);
		Assert.Equal(2, kept.leftText.characterSize);
		placed.originalText.Text = "A";
		Engine.frame();
		Assert.All(copies, c => Assert.Equal("A", c.Text));
	}

	[Fact]
	public void eightShadowsArePlacedByIndexAndSetTextSetsAllNine()
	{
		run();
		TextShadowCopy8dir c = game.countTexts;
		// The eight copies go counterclockwise from +x at unit offsets, each 0.5 back in local z.
		Assert.Equal(new[] { new Vector3(1, 0, 0.5f), new Vector3(1, 1, 0.5f), new Vector3(0, 1, 0.5f), new Vector3(-1, 1, 0.5f),
			new Vector3(-1, 0, 0.5f), new Vector3(-1, -1, 0.5f), new Vector3(0, -1, 0.5f), new Vector3(1, -1, 0.5f) },
			c.texts.Select(t => t.transform.localPosition));
		c.SetText("GO!");
		Assert.All(c.texts.Append(c.originalText), t => Assert.Equal("GO!", t.Text));
	}
}
