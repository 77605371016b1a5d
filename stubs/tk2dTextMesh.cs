// Stand-in for 2D Toolkit's text mesh (not its code): the text and colour it shows once committed.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
	string shownText = string.Empty;

	void Awake()
	{
		Commit();
	}

	public void Commit()
	{
		shownText = text;
	}

	protected internal override string ScreenText
	{
		get
		{
			if (shownText.Length == 0 || color == Color.white) return shownText;
			return shownText + (color == Color.black ? " {black}" : color.r > 0 && color.g == 0 && color.b == 0 ? " {red}" : " {colour}");
		}
	}
}
