using UnityEngine;
using SollaVik;
using Egg.Messages;

namespace Egg.CameraSystem
{
	/// <summary>
	/// Follows its target's x and y, keeping its own z, and tells when it moved.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		public static CameraController Instance;

		private static NCameraMoved _cameraMovedMsg = new NCameraMoved();

		public Transform target;

		#region Unity Methods
		private void Awake()
		{
			Instance = this;
		}

		private void LateUpdate()
		{
			if (target == null)
				return;

			Vector3 position = new Vector3(target.position.x, target.position.y, transform.position.z);
			if (position == transform.position)
				return;

			transform.position = position;
			Messenger.Dispatch(_cameraMovedMsg);
		}
		#endregion Unity Methods
	}
}
