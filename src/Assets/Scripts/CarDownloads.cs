/*
 * Start marks car slots 2 and 22 as owned in PlayerPrefs. CheckFile then walks slots 0 to 29 one
 * at a time, trying to read the local PNG of each owned slot. When a read reports an error, it
 * starts DownloadFile for that slot without waiting. DownloadFile fetches the image over HTTP,
 * re-encodes it as PNG, writes it to the same path, and stores the slot number under "userPref".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class CarDownloads : UnityEngine.MonoBehaviour
{
	public string docPath;

	public UnityEngine.Texture2D myTexture;

	public virtual void Start()
	{
		// Keys combine "hasCar" with the slot number, matching the keys CheckFile reads.
		UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition("hasCar", 2), 1);
		UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition("hasCar", 22), 1);
		StartCoroutine(CheckFile());
	}

	public virtual IEnumerator CheckFile()
	{
		int p = 0;
		while (p < 30)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition("hasCar", p)) == 1)
			{
				docPath = UnityEngine.Application.dataPath;
				// Built players and the editor use different folders and different file-name
				// patterns for the same slot.
				if (!UnityEngine.Application.isEditor)
				{
					docPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "Documents/elbetia_Car_" + p + ".png");
				}
				else
				{
					docPath = docPath + "/ELBETIA_Cars/Car_ELBETIA_" + p + ".png";
				}
				UnityEngine.WWW www = new UnityEngine.WWW("file://" + docPath);
				yield return www;
				if (www.error != null)
				{
					StartCoroutine(DownloadFile(p, docPath));
				}
				www.Dispose();
			}
			p++;
		}
	}

	public virtual IEnumerator DownloadFile(int fileNumber, string dPath)
	{
		print("Downloading: " + fileNumber);
		string carURL = "http://downloads.example/PCT_ELBETIA_Cars/Car_ELBETIA_" + fileNumber + ".png";
		UnityEngine.WWW www = new UnityEngine.WWW(carURL);
		yield return www;
		if (www.error != null)
		{
			print(www.error);
		}
		else
		{
			print("Got www");
			myTexture = new UnityEngine.Texture2D(512, 512, UnityEngine.TextureFormat.ARGB32, false);
			myTexture = www.texture;
			yield return myTexture;
			byte[] png = myTexture.EncodeToPNG();
			yield return png;
			print("Got bytes");
			System.IO.File.WriteAllBytes(dPath, png);
			print("Wrote bytes to: " + dPath);
			// Several downloads can finish in any order, so this holds whichever slot was written
			// last.
			UnityEngine.PlayerPrefs.SetInt("userPref", fileNumber);
		}
		www.Dispose();
	}

	public virtual void Main()
	{
	}
}
