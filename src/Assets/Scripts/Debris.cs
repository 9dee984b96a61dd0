/*
 * A piece of grill debris. Awake finds the UI camera, and Start finds the rag, car and controller
 * by tag, then places the piece at a random spot on the grill. It is drawn only while the rag is
 * selected. A trigger contact while the rag is selected reports a clean to Factors and removes the
 * piece. Every remaining piece removes itself once grillFactor reaches 1.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Debris : UnityEngine.MonoBehaviour
{
	public bool showDebris;

	public UnityEngine.GameObject grillOBJ;

	public UnityEngine.Camera cam;

	/// <summary>
	/// Not looked up by tag like the other references, yet FixedUpdate and OnTriggerEnter
	/// dereference it, so it must be assigned before they run.
	/// </summary>
	public Factors Factors;

	public GUIdrag GUIdrag;

	public CarAnimation CarAnimation;

	public GameplayController GameplayController;

	public virtual void Awake()
	{
		cam = UnityEngine.GameObject.FindWithTag("uiCam").GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;
	}

	public virtual void Start()
	{
		GUIdrag = UnityEngine.GameObject.FindWithTag("gRag").GetComponent("GUIdrag") as GUIdrag;
		CarAnimation = UnityEngine.GameObject.FindWithTag("Car").GetComponent("CarAnimation") as CarAnimation;
		GameplayController = UnityEngine.GameObject.FindWithTag("Gcont").GetComponent("GameplayController") as GameplayController;
		grillOBJ = UnityEngine.GameObject.FindWithTag("Grill");
		GetDebrisPosition();
	}

	/// <summary>
	/// Parents to the grill first so the values are local to it: x in [-1.7, 1.7], y in [-0.3,
	/// 0.3], z -1, tilted -35 degrees about x.
	/// </summary>
	public virtual void GetDebrisPosition()
	{
		this.transform.parent = grillOBJ.transform;
		float posX = UnityEngine.Random.Range(-1.7f, 1.7f);
		UnityEngine.Vector3 lpX = this.transform.localPosition;
		lpX.x = posX;
		this.transform.localPosition = lpX;
		float posY = UnityEngine.Random.Range(-0.3f, 0.3f);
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
	/// Checked every fixed step, so all debris clears together once grillFactor reaches 1.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (!(this.Factors.grillFactor >= 1))
		{
			return;
		}
		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// Visibility follows the rag's selection state every frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		renderer.enabled = this.GUIdrag.ragSelect;
	}

	/// <summary>
	/// Contacts while the rag is unselected are ignored, so the piece counts toward cleaning only
	/// once.
	/// </summary>
	public virtual void OnTriggerEnter()
	{
		if (!this.GUIdrag.ragSelect)
		{
			return;
		}
		this.Factors.G_clean();
		UnityEngine.Object.Destroy(gameObject);
	}

	public virtual void Main()
	{
	}
}
