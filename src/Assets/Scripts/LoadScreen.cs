using System;

[Serializable]
public class LoadScreen : UnityEngine.MonoBehaviour
{
	public virtual void Awake()
	{
		float h = UnityEngine.Screen.height * 0.75f;
		UnityEngine.Rect pi = guiTexture.pixelInset;
		UnityEngine.Rect rect;
		pi.height = (float)h;
		guiTexture.pixelInset = rect = pi;
		float top = UnityEngine.Screen.height / 2 - guiTexture.pixelInset.height / 2;
		UnityEngine.Rect pi2 = guiTexture.pixelInset;
		pi2.y = (float)top;
		guiTexture.pixelInset = rect = pi2;
		float w = UnityEngine.Screen.height * 0.75f;
		UnityEngine.Rect pi3 = guiTexture.pixelInset;
		pi3.width = (float)w;
		guiTexture.pixelInset = rect = pi3;
		float left = UnityEngine.Screen.width / 2 - guiTexture.pixelInset.width / 2;
		UnityEngine.Rect pi4 = guiTexture.pixelInset;
		pi4.x = (float)left;
		guiTexture.pixelInset = rect = pi4;
	}

	public virtual void Main()
	{
	}
}
