/*
 * Unity component that only holds inspector-set arrays of product strings, bundle-name strings and
 * textures.
 */
using UnityEngine;

[System.Serializable]
public class StoreProductList : MonoBehaviour
{
	public string[]  product;
	public string[] bundleName;
	public Texture[] productPic;
	public virtual void Main()
	{
	}
}
