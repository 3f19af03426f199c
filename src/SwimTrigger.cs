using Egg;
using Egg.Messages;
using Egg.World;
using SollaVik;
using UnityEngine;

/// <summary>
/// While a Player-tagged controller rests on the parent pool's physics collider, sends a swim
/// message each physics step with the surface height under it plus waveHeightOffsett. Leaving sends
/// the same message marked as exit.
/// </summary>
public class SwimTrigger : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; its fields are set just before each dispatch.
	/// </summary>
	private static NPlayerHitPool playerSwimMsg = new NPlayerHitPool();
	
	private DynamicPukePool pool;
	public float waveHeightOffsett;
	
	private void Start()
	{
		pool = GetComponentInParent<DynamicPukePool>();
	}
	
	private void OnTriggerStay2D(Collider2D other)
	{
		// Sticky pools send no swim updates.
		if (pool.pukeType == Egg.Puke.PukeType.Sticky) {
			return;
		}
	
		if (!other.gameObject.CompareTag("Player")) {
			return;	
		}
		
		Controller2D playerController = other.GetComponent<Controller2D>();
		
		if (playerController == null) {
			return;
		}
		
		// Only a player whose ground collider is this pool counts as swimming.
		if (playerController.collisions.belowCollider != pool.physsicsCollider) {
			return;
		}
			
		playerSwimMsg.surfaceWaveHeight = pool.GetSurfaceWaveHeight(other.transform.position) + waveHeightOffsett;
		playerSwimMsg.exit = false;
		
		Messenger.Dispatch(playerSwimMsg);
	}
	
	private void OnTriggerExit2D(Collider2D other)
	{
		if (!other.gameObject.CompareTag("Player")) {
			return;	
		}
		
		// Exit is sent for any Player-tagged collider, whatever the pool type or ground collider.
		playerSwimMsg.exit = true;

		Messenger.Dispatch(playerSwimMsg);
	}
}
