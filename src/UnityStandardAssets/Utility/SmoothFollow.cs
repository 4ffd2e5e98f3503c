/*
 * Each frame, places this object a fixed distance behind the target's facing and eases its yaw and
 * height toward the target's, then aims at the target.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		[SerializeField]
		private Transform target;

		[SerializeField]
		private float distance = 10f;

		[SerializeField]
		private float height = 5f;

		[SerializeField]
		private float rotationDamping;

		[SerializeField]
		private float heightDamping;

		public int car;

		private void Start()
		{
		}

		/// <summary>
		/// LateUpdate runs after objects have moved this frame, so the camera follows the target's
		/// final pose.
		/// </summary>
		private void LateUpdate()
		{
			if (!target)
			{
				return;
			}
			float targetRotationAngle = target.eulerAngles.y;
			float targetHeight = target.position.y + height;
			float currentRotationAngle = transform.eulerAngles.y;
			float currentHeight = transform.position.y;
			// Damping times deltaTime is the lerp fraction: damping 2 at 60 fps closes about 3.3%
			// of the gap per frame, and zero damping never moves.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, targetRotationAngle, rotationDamping * Time.deltaTime);
			currentHeight = Mathf.Lerp(currentHeight, targetHeight, heightDamping * Time.deltaTime);
			Quaternion rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
			transform.position = target.position;
			transform.position -= rotation * Vector3.forward * distance;
			// Height is overwritten after the offset, so the distance applies only in the
			// horizontal plane.
			transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
			transform.LookAt(target);
		}
	}
}
