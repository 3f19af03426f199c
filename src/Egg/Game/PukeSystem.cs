/*
 * Base for the systems that emit puke. StartPuke and EndPuke toggle the protected _isPuking flag
 * for subclasses, which must supply quality, collision mask and reset handling. Each particle hit
 * is reported through SendCollisionMessage.
 */
using UnityEngine;
using SollaVik;
using Egg.Messages;
using Framework.Utils;

namespace Egg.Game
{
	/// <summary>
	/// Base of the systems that make puke: started and ended, and each hit sent as a message.
	/// </summary>
	public abstract class PukeSystem : MonoBehaviour
	{
		/// <summary>
		/// One instance shared by every system; its fields are overwritten before each dispatch.
		/// </summary>
		private static NPukeCollision _collisionMsg = new NPukeCollision();

		protected bool _isPuking;

		#region Public Methods
		public virtual void StartPuke()
		{
			_isPuking = true;
		}

		public virtual void EndPuke()
		{
			_isPuking = false;
		}

		public abstract void SetQuality(QualityManager.DeviceQuality dq);

		public abstract void SetCollisionMask(LayerMask mask);

		public abstract void Reset();
		#endregion Public Methods

		protected void SendCollisionMessage(Collider2D collider, Vector3 intersection, Vector3 velocity, Vector3 normal, ParticleSystem system)
		{
			_collisionMsg.collider = collider;
			_collisionMsg.intersection = intersection;
			_collisionMsg.velocity = velocity;
			_collisionMsg.normal = normal;
			_collisionMsg.system = system;
			Messenger.Dispatch(_collisionMsg);
		}
	}
}
