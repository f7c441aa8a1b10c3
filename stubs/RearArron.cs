// Stand-in for the excavator-arm package's RearArron: the excavator's six parts and its ten hold
// calls. While a call's last value is true, each Update moves its part by speed * Time.deltaTime:
// the boom, arm and bucket turn, the extension and the left-right part slide; false stops it.
using UnityEngine;

public class RearArron : MonoBehaviour
{
	public Transform arrow0, Arrow1, Arrow2, Arrow3, Arrow4, arrow5;
	public float speed = 30f;
	bool upBoom, downBoom, armUp, armDown, bucketUp, bucketDown, extendUp, extendDown, right, left;

	public void backUpBoom(bool pressed) { upBoom = pressed; }
	public void backDownBoom(bool pressed) { downBoom = pressed; }
	public void backArmUpBoom(bool pressed) { armUp = pressed; }
	public void backArmDownBoom(bool pressed) { armDown = pressed; }
	public void backBucketUp(bool pressed) { bucketUp = pressed; }
	public void backBucketDown(bool pressed) { bucketDown = pressed; }
	public void backArmExtendUp(bool pressed) { extendUp = pressed; }
	public void backArmExtendDown(bool pressed) { extendDown = pressed; }
	public void backRight(bool pressed) { right = pressed; }
	public void backLeft(bool pressed) { left = pressed; }

	void Update()
	{
		Turn(Arrow2, upBoom, downBoom);
		Turn(Arrow3, armUp, armDown);
		Turn(Arrow4, bucketUp, bucketDown);
		Slide(arrow5, extendUp, extendDown, new Vector3(0, 0, 1));
		Slide(arrow0, right, left, new Vector3(1, 0, 0));
	}

	float Step(bool forward, bool back) => ((forward ? 1 : 0) - (back ? 1 : 0)) * speed * Time.deltaTime;

	void Turn(Transform part, bool forward, bool back)
	{
		if (forward != back)
			part.rotation = part.rotation * Quaternion.AngleAxis(Step(forward, back), new Vector3(1, 0, 0));
	}

	void Slide(Transform part, bool forward, bool back, Vector3 direction)
	{
		if (forward != back)
			part.position = part.position + direction * Step(forward, back);
	}
}
