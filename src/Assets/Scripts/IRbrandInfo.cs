/*
 * Fetches branding for one of six brands, using the brand index as a slot in infoURL. GetBrandText
 * downloads a description page and SortBrandText parses it into name, text and link. GetBrandImage
 * downloads the logo. Both coroutines store their results in fields, which callers read after the
 * coroutine finishes. When there is no network or the download fails, the fields are emptied or
 * set to null.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class IRbrandInfo : MonoBehaviour {
	
	/// <summary>
	/// Awake writes indices 0 to 5 into the existing array, so the array needs at least six
	/// elements.
	/// </summary>
	public string[] infoURL;
	public bool hasNetwork;
	public bool gotInfo;
	public string brandText;
	public string brandLink;
	public string brandName;
	public Texture2D brandTexture;
	
	
	public virtual void Awake (){
		infoURL[0] = "http://www.brandsite.example/productPCT/PCTassets/Brand1/";
		infoURL[1] = "http://www.brandsite.example/productPCT/PCTassets/Brand2/";
		infoURL[2] = "http://www.brandsite.example/productPCT/PCTassets/Brand3/";
		infoURL[3] = "http://www.brandsite.example/productPCT/PCTassets/Brand4/";
		infoURL[4] = "http://www.brandsite.example/productPCT/PCTassets/Brand5/";
		infoURL[5] = "http://www.brandsite.example/productPCT/PCTassets/Brand6/";
		
	}
	
	public virtual IEnumerator  GetBrandText (int cIndex){
		//GET TEXT		
		hasNetwork = CheckNetwork();
		if(hasNetwork)
		{
			WWW www = new WWW (infoURL[cIndex] + "desc.html");
			yield return www;
			// On failure only brandText is cleared. brandName and brandLink keep their earlier
			// values.
			if(www.error == null)//no error from getting info from web, will parse text into strings
				SortBrandText(www.text);
			else
				brandText = string.Empty;
			
		}
		
		else
			brandText = string.Empty;
		
		
	}
	
	/// <summary>
	/// Expects three lines of the form "Label: value". Each value starts after the first space of
	/// its line. Example: "Name: Zed\nText: Fast\nLink: x" gives start 6 and end 9, so the name is
	/// "Zed". The next space plus one gives 16, and the text runs to the newline at 20, giving
	/// "Fast". The link is everything after the space following that newline, giving "x".
	/// </summary>
	public virtual void  SortBrandText (string textString){
		int start = 0;
		int end = 0;
		int textEnd = 0;
		//parse web text things into readable strings
		if (textString.Contains("Name: "))
		{
			start = textString.IndexOf(" ") + 1;
			end = textString.IndexOf("\n", start);		
			brandName = textString.Substring(start, end-start);
			
			
			end = textString.IndexOf(" ", end) + 1;
			textEnd = textString.IndexOf("\n", end);
			brandText = textString.Substring(end, textEnd-end);
			
			
			textEnd = textString.IndexOf(" ", textEnd) + 1;
			brandLink = textString.Substring(textEnd, textString.Length - textEnd);
		}
		
		else
		{
			// Without "Name: " all three fields are cleared together.
			brandName = string.Empty;
			brandText = string.Empty;
			brandLink = string.Empty;
		}
	}
	
	public virtual IEnumerator  GetBrandImage (int cIndex){
		
		//GET IMAGE
		hasNetwork = CheckNetwork();
		if(hasNetwork)
		{
			WWW www = new WWW (infoURL[cIndex] + "logo_link.png");
			
			yield return www;
			
			// A failed fetch leaves brandTexture null, the same as having no network.
			if(www.error == null)//no error from getting texture
				brandTexture = www.texture;
			else
				brandTexture = null;
		}
		
		else
			brandTexture = null;
		
	}
	
	/// <summary>
	/// Checks only the device's reachability setting, not whether the brand server actually
	/// answers.
	/// </summary>
	public virtual bool CheckNetwork (){
		if (Application.internetReachability == NetworkReachability.NotReachable)//if network disabled
			{
				return false;
			}
		else
		{
			return true;
		}
	}
	
	public virtual void  Main (){}
}
