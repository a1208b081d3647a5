// Stand-in for Unity Standard Assets: the SmoothFollow camera script and the CrossPlatformInput
// manager, whose buttons and axes the host sets where a touch pad would.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	/// <summary>Keeps its object behind the target at a distance and height, turning and rising with damping.</summary>
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10, height = 5, rotationDamping, heightDamping;

		void LateUpdate()
		{
			if (target == null) return;
			float yaw = Mathf.LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
			float y = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
			Vector3 behind = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance;
			transform.position = new Vector3(behind.x, y, behind.z);
			transform.LookAt(target);
		}

		public override string ToString() { return target == null ? null : "follows " + target.name; }
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static readonly Dictionary<string, int> downAt = new Dictionary<string, int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>True during the one frame that follows SetButtonDown.</summary>
		public static bool GetButtonDown(string name) { return downAt.TryGetValue(name, out int frame) && frame == Time.frameCount; }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float value) ? value : 0; }

		public static void SetButtonDown(string name) { downAt[name] = Time.frameCount + 1; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
	}
}
