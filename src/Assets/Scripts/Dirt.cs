/*
 * A dirt spot on the windshield. Awake finds Factors, the rag and the windshield by tag, then
 * parents the spot to the windshield at a random local position. It is drawn only while the rag is
 * selected. Touching it with the rag selected reports a clean through WS_clean and removes it. All
 * spots remove themselves once wsFactor reaches 1.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Dirt : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject wsOBJ;

	public bool @lock;

	public UnityEngine.GameObject Rag;

	public UnityEngine.GameObject windshield;

	public Factors Factors;

	public GUIdrag GUIdrag;

	public virtual void Awake()
	{
		Factors = UnityEngine.GameObject.FindWithTag("Gcont").GetComponent("Factors") as Factors;
		GUIdrag = UnityEngine.GameObject.FindWithTag("wRag").GetComponent("GUIdrag") as GUIdrag;
		wsOBJ = UnityEngine.GameObject.FindWithTag("windshield");
		GetDirtPosition();
	}

	/// <summary>
	/// Local to the windshield: x in [-1.11, 1.11], y in [-0.3, 0.4], z -1, tilted -35 degrees
	/// about x.
	/// </summary>
	public virtual void GetDirtPosition()
	{
		this.transform.parent = wsOBJ.transform;
		float posX = UnityEngine.Random.Range(-1.11f, 1.11f);
		UnityEngine.Vector3 lpX = this.transform.localPosition;
		lpX.x = posX;
		this.transform.localPosition = lpX;
		float posY = UnityEngine.Random.Range(-0.3f, 0.4f);
		UnityEngine.Vector3 lpY = this.transform.localPosition;
		lpY.y = posY;
		this.transform.localPosition = lpY;
		int posZ = -1;
		UnityEngine.Vector3 lpZ = this.transform.localPosition;
		lpZ.z = (float)posZ;
		this.transform.localPosition = lpZ;
		int tiltX = -35;
		UnityEngine.Vector3 localRotation = this.transform.localEulerAngles;
		localRotation.x = (float)tiltX;
		this.transform.localEulerAngles = localRotation;
	}

	/// <summary>
	/// Each spot checks every fixed step, so they all vanish together once wsFactor reaches 1.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (!(this.Factors.wsFactor >= 1))
		{
			return;
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void LateUpdate()
	{
		renderer.enabled = this.GUIdrag.ragSelect;
	}

	/// <summary>
	/// Only counts while the rag is selected, and destroys itself so it is cleaned once.
	/// </summary>
	public virtual void OnTriggerEnter()
	{
		if (!this.GUIdrag.ragSelect)
		{
			return;
		}
		this.Factors.WS_clean();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
