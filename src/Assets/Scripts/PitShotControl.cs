/*
 * On start, places a square background as tall as the screen and centred horizontally, picks a
 * font by screen height, and takes a snapshot. GetPitShot writes the pit time into the text and
 * renders the background camera, then the car camera. It then reads that square from the screen
 * into a texture and encodes it as PNG. Only when isTweet is set are the bytes written to a file
 * and its file URL passed to CompleteTweet. Both cameras are then disabled.
 */
using UnityEngine;
using System;
using System.IO;

[System.Serializable]
public class PitShotControl : MonoBehaviour
{
	public GUIText	pitShotTime	;
	public GUITexture pitShotBG	;
	public Font[] myFont;
	public string postString	;
	public string linkString	;
	public string pitTime_S		;
	public string tweetString	;
	
	public bool	isTweet	;
	
	public Camera carCam	;
	public Camera bgCam		;
	
	public bool	fbUploadComplete	;
	
	//======================= SET UP ================================//
	public void Start ()
	{
		// For a 960x640 screen this gives x 160 and a 640-pixel square.
		pitShotBG.pixelInset = new Rect(
											Screen.width/2 - Screen.height/2,
											0,
											Screen.height,
											Screen.height
										);
		
		pitShotTime.pixelOffset = new Vector2(	Screen.width/2 - (Screen.height*0.4375f	),
										Screen.height*0.96875f
												);
		
		
		int	fontInt;
		
		// Same height-to-index rule as the clock: 640 to 959 pixels give index 1.
		fontInt	=	Mathf.RoundToInt(Screen.height / 320)	- 1	;
		
		pitShotTime.font	=	myFont[fontInt]	;
		
		GetPitShot ();
		
	}//END Start ()
	
	//============ GET PIT SHOT ================================//
	public void GetPitShot ()
	{
		pitShotTime.text = pitTime_S;
		
		//renders cameras individually
		bgCam.Render();
		carCam.Render();
		
		//LOCATING AND NAMING FILE TO SAVE TO PATH
		string	filePath	;
		
		filePath = Application.dataPath	;
		
		// Outside the editor the image goes under the user's documents folder. In the editor it
		// goes to a fixed path.
		if(!Application.isEditor)
		{
			filePath = Path.Combine(Environment.GetFolderPath(
													Environment.SpecialFolder.MyDocuments),
													"Documents/myPitShot.png"
													)	;
		}
		
		else
		{
			filePath	=	"/Users/devuser/myPitShot.png"	;
		}//END else
		
		//CREATING NEW TEXTURE FROM DATA
		Texture2D texture = new Texture2D(Screen.height,
					  						Screen.height,
					  						TextureFormat.RGB24,
					  						false	);
		
		// The texture is Screen.height square so that it exactly fits the inset region read from
		// the current render target.
		texture.ReadPixels(pitShotBG.pixelInset, 0, 0	);
		texture.Apply();
		
		byte[] bytes = texture.EncodeToPNG();
		
		// Only the encoded bytes are needed from here on, so the texture is released.
		Destroy(texture	);
		
		if(isTweet)
		{
			System.IO.File.WriteAllBytes(filePath, bytes);
			
			CompleteTweet(	"file://" + filePath	);
		}
		
		// Disabling both cameras keeps them from rendering after the one-off shot.
		bgCam.enabled = false;
		carCam.enabled = false;
		
	}//END GetPitShot
	
	public void CompleteTweet (string tweetPath)
	{
	}//END CompleteTweet
	public void completionHandler (string error, System.Object result)
	{
	}//END completionHandler
}//END class PitShotControl
