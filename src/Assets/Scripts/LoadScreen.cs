/*
 * Sizes the GUITexture to a square 75% of screen height and centres it. At 1024x768 the side is
 * 576, y is 384 - 288 = 96, and x is 512 - 288 = 224.
 */
using System;

[Serializable]
public class LoadScreen : UnityEngine.MonoBehaviour
{
	public virtual void Awake()
	{
		float h = UnityEngine.Screen.height * 0.75f;
		UnityEngine.Rect heightInset = guiTexture.pixelInset;
		heightInset.height = h;
		guiTexture.pixelInset = heightInset;
		// Uses the height just assigned, so the height must be set first. Screen.height / 2 is
		// integer division.
		float top = UnityEngine.Screen.height / 2 - guiTexture.pixelInset.height / 2;
		UnityEngine.Rect topInset = guiTexture.pixelInset;
		topInset.y = top;
		guiTexture.pixelInset = topInset;
		float w = UnityEngine.Screen.height * 0.75f;
		UnityEngine.Rect widthInset = guiTexture.pixelInset;
		widthInset.width = w;
		guiTexture.pixelInset = widthInset;
		float left = UnityEngine.Screen.width / 2 - guiTexture.pixelInset.width / 2;
		UnityEngine.Rect leftInset = guiTexture.pixelInset;
		leftInset.x = left;
		guiTexture.pixelInset = leftInset;
	}

	public virtual void Main()
	{
	}
}
