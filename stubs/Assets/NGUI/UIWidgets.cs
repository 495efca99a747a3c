// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): the values the game sets, no drawing.
using UnityEngine;

[AddOnDemand]
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth = 0;
}

[AddOnDemand]
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public Font trueTypeFont;
	public int spacingY = 0;

	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text)) return Vector2.zero;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines) if (line.Length > longest) longest = line.Length;
			// Assumes every character is half of fontSize wide; NGUI measures the real font
			// glyphs.
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize + (lines.Length - 1) * spacingY);
		}
	}
}

[AddOnDemand]
public class UISprite : UIWidget
{
	public string spriteName;
}

[AddOnDemand]
public class UITexture : UIWidget
{
	public Texture mainTexture;
}
