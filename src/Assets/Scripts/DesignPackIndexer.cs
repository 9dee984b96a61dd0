/*
 * Unity component that only stores two string arrays and a texture, serialized as public fields
 * and editable in the Inspector; it has no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class DesignPackIndexer : MonoBehaviour
{
	public string[] packContent;
	public string[] contentType;
	public Texture numberTexture;
}
