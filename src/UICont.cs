using UnityEngine;

/// <summary>
/// The excavator canvas's control of its excavator.
/// </summary>
public class UICont : MonoBehaviour
{
	public RearArron rearA;

	public void ControlUIHencock()
	{
		rearA.enabled = true;
	}

	/// <summary>
	/// Releases all ten hold calls, so no part keeps moving, then switches the excavator off.
	/// </summary>
	public void StopUIHencock()
	{
		rearA.backUpBoom (false);
		rearA.backDownBoom (false);
		rearA.backArmUpBoom (false);
		rearA.backArmDownBoom (false);
		rearA.backBucketUp (false);
		rearA.backBucketDown (false);
		rearA.backArmExtendUp (false);
		rearA.backArmExtendDown (false);
		rearA.backRight (false);
		rearA.backLeft (false);
		rearA.enabled = false;
	}
}
