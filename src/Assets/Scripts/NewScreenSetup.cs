/*
 * Sets the shared GUISkin's fonts and toggle size once at Awake, choosing a set by exact screen
 * width: 480, 960, 1024 or 2048. Any other width leaves the skin unchanged. Because the skin
 * object itself is changed, every script drawing with it picks up the new fonts.
 */
using UnityEngine;

[System.Serializable]
public class NewScreenSetup : MonoBehaviour
{
	public GUISkin skin;
	/// <summary>
	/// The branches index myFont up to 5 and arialFont up to 3, and customStyles 0 to 9, so those
	/// arrays need at least 6, 4 and 10 entries.
	/// </summary>
	public Font[] myFont;
	public Font[] arialFont;

	public void Awake()
	{
		if(Screen.width == 480)
		{
			this.skin.customStyles[0].font = this.myFont[0];
			this.skin.customStyles[1].font = this.myFont[3];
			this.skin.customStyles[2].font = this.myFont[0];
			this.skin.customStyles[3].font = this.myFont[0];
			this.skin.customStyles[4].font = this.arialFont[0];
			this.skin.customStyles[5].font = this.arialFont[0];
			this.skin.customStyles[6].font = this.arialFont[0];
			this.skin.customStyles[7].font = this.arialFont[0];
			this.skin.customStyles[8].font = this.arialFont[1];
			this.skin.customStyles[9].font = this.arialFont[0];
			
			// contentOffset is a Vector2 struct returned by value, so it is copied, changed and
			// assigned back; setting .x on the property directly would not compile.
			Vector2 toggleOffset = this.skin.toggle.contentOffset;
			toggleOffset.x = 40;
			this.skin.toggle.contentOffset = toggleOffset;
			
			// Toggle box size follows screen width: 32 at 480, 64 at 960, 68 at 1024 and 136 at
			// 2048, with the text offset at 1.25 times that, i.e. 40, 80, 85 and 170.
			this.skin.toggle.fixedWidth = 32;
			this.skin.toggle.fixedHeight = 32;
			
			this.skin.toggle.font = this.arialFont[0];
		}
		else
		if(Screen.width == 960)
		{
			// 960 and 1024 share the same font entries and differ only in toggle size and offset.
			this.skin.customStyles[0].font = this.myFont[1];
			this.skin.customStyles[1].font = this.myFont[4];
			this.skin.customStyles[2].font = this.myFont[1];
			this.skin.customStyles[3].font = this.myFont[1];
			this.skin.customStyles[4].font = this.arialFont[1];
			this.skin.customStyles[5].font = this.arialFont[1];
			this.skin.customStyles[6].font = this.arialFont[1];
			this.skin.customStyles[7].font = this.arialFont[1];
			this.skin.customStyles[8].font = this.arialFont[2];
			this.skin.customStyles[9].font = this.arialFont[1];
			
			Vector2 toggleOffset = this.skin.toggle.contentOffset;
			toggleOffset.x = 80;
			this.skin.toggle.contentOffset = toggleOffset;
			
			this.skin.toggle.fixedWidth = 64;
			this.skin.toggle.fixedHeight = 64;
			
			this.skin.toggle.font = this.arialFont[1];		
		}
		else
		if(Screen.width == 1024)
		{
			this.skin.customStyles[0].font = this.myFont[1];
			this.skin.customStyles[1].font = this.myFont[4];
			this.skin.customStyles[2].font = this.myFont[1];
			this.skin.customStyles[3].font = this.myFont[1];
			this.skin.customStyles[4].font = this.arialFont[1];
			this.skin.customStyles[5].font = this.arialFont[1];
			this.skin.customStyles[6].font = this.arialFont[1];
			this.skin.customStyles[7].font = this.arialFont[1];
			this.skin.customStyles[8].font = this.arialFont[2];
			this.skin.customStyles[9].font = this.arialFont[1];
			
			Vector2 toggleOffset = this.skin.toggle.contentOffset;
			toggleOffset.x = 85;
			this.skin.toggle.contentOffset = toggleOffset;
			
			this.skin.toggle.fixedWidth = 68;
			this.skin.toggle.fixedHeight = 68;
			
			this.skin.toggle.font = this.arialFont[1];				
		}
		else
		if(Screen.width == 2048)
		{
			// The largest width takes the next font entry up in each array, e.g. myFont[2] and
			// myFont[5].
			this.skin.customStyles[0].font = this.myFont[2];
			this.skin.customStyles[1].font = this.myFont[5];
			this.skin.customStyles[2].font = this.myFont[2];
			this.skin.customStyles[3].font = this.myFont[2];
			this.skin.customStyles[4].font = this.arialFont[2];
			this.skin.customStyles[5].font = this.arialFont[2];
			this.skin.customStyles[6].font = this.arialFont[2];
			this.skin.customStyles[7].font = this.arialFont[2];
			this.skin.customStyles[8].font = this.arialFont[3];
			this.skin.customStyles[9].font = this.arialFont[2];
			
			Vector2 toggleOffset = this.skin.toggle.contentOffset;
			toggleOffset.x = 170;
			this.skin.toggle.contentOffset = toggleOffset;
			
			this.skin.toggle.fixedWidth = 136;
			this.skin.toggle.fixedHeight = 136;
			
			this.skin.toggle.font = this.arialFont[2];				
		}
	}
}
