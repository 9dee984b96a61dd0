/*
 * Each frame, plays one camera clip when the shared controller's fwStatus is 1 and another when it
 * is 6.
 */
using System;

[Serializable]
public class CameraAnimation : UnityEngine.MonoBehaviour
{
	public GameplayController GameplayController;

	public virtual void Update()
	{
		if (this.GameplayController.fwStatus == 1)
		{
			animation.Play("CameraStep1");
		}
		if (this.GameplayController.fwStatus == 6)
		{
			animation.Play("CameraStep2");
		}
	}

	public virtual void Main()
	{
	}
}
