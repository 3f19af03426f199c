// The host's part of one small level: builds it out of the game's own components, runs frames with
// the engine stand-in, reports contacts with SendMessage, and prints what the game does.
using System;
using UnityEngine;
using SollaVik;
using Egg;
using Egg.Characters;
using Egg.Characters.Ability;
using Egg.Characters.Player;
using Egg.Managers;
using Egg.Messages;
using Egg.Puke;

public static class Program
{
	public static void Main()
	{
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		// GameManager's Start builds LoadManager.currentLevel from levelID through SaveManager, so
		// the ID must be set before that Start runs.
		manager.levelID = "Level1";

		// PlayerController's Awake fetches Controller2D with GetComponent and the Animator from
		// this object or a child, so both are built with it.
		GameObject player = Engine.Build("Gilbert", null, typeof(Animator), typeof(Controller2D), typeof(BoxCollider2D), typeof(PlayerController));
		// AbilityKillCollider only reacts to colliders whose object carries this tag.
		player.tag = "Player";
		var playerCollider = player.GetComponent<BoxCollider2D>();

		GameObject pukeTrigger = Engine.Build("FirePukeTrigger", null, typeof(BoxCollider2D), typeof(PlayerPukeTypeTrigger));
		pukeTrigger.GetComponent<PlayerPukeTypeTrigger>().pukeType = PukeType.Fire;

		GameObject zone = Engine.Build("RespawnZone", null);
		GameObject egg = Engine.Build("AbilityEgg", zone.transform, typeof(Animator), typeof(BoxCollider2D), typeof(AbilityEnemy));
		egg.transform.position = new Vector3(5, 0, 0);
		var abilityEgg = egg.GetComponent<AbilityEnemy>();
		abilityEgg.pukeTypeTarget = PukeType.Lightning;
		// Top must be a child of the egg, because AbilityKillCollider finds its AbilityEnemy with
		// GetComponentInParent in Awake.
		GameObject eggTop = Engine.Build("Top", egg.transform, typeof(BoxCollider2D), typeof(AbilityKillCollider));

		GameObject respawner = Engine.Build("Respawner", null, typeof(Respawner));
		respawner.GetComponent<Respawner>().respawnZoneParent = zone.transform;

		// None of these lambdas targets a Unity object, so Messenger never drops them as destroyed
		// owners.
		Messenger.AddListener<NGameManagerLoaded>(m => Console.WriteLine("Game manager loaded level " + LoadManager.currentLevel.levelID));
		Messenger.AddListener<CChangePukeType>(m => Console.WriteLine("Puke type changed to " + m.type));
		Messenger.AddListener<CTriggerNewPlayerAbility>(m => Console.WriteLine("New ability from " + m.abilityEnemy.name + ": " + m.abilityEnemy.pukeTypeTarget));
		Messenger.AddListener<CTriggerAbilityEggCrack>(m => Console.WriteLine("The egg cracks open"));

		foreach (GameObject go in new[] { player, pukeTrigger, zone, respawner })
			go.SetActive(true);
		Engine.Step(0.1f);
		Console.WriteLine("Egg animator: TypeLightning=" + abilityEgg.animator.GetBool("TypeLightning"));

		Console.WriteLine("Gilbert walks into the fire puke trigger");
		// Contacts are reported by calling OnTriggerEnter2D by name, with the player's collider as
		// the other.
		pukeTrigger.SendMessage("OnTriggerEnter2D", playerCollider);
		Console.WriteLine("Gilbert's puke type: " + PlayerController.instance.currentPukeType);

		for (int i = 0; i < 10; i++)
		{
			// Ten steps of 0.5 along x add 5 in all, the x the egg was placed at.
			player.transform.position += new Vector3(0.5f, 0, 0);
			Engine.Step(0.1f);
		}
		Console.WriteLine("Gilbert lands on the egg's top at " + player.transform.position);
		// An armed top disarms itself and calls the egg's Kill; a second contact does nothing
		// until the top's Respawn.
		eggTop.SendMessage("OnTriggerEnter2D", playerCollider);
		Console.WriteLine("Egg animator: CrackTop=" + abilityEgg.animator.GetBool("CrackTop") + " CrackBody=" + abilityEgg.animator.GetBool("CrackBody"));
		Console.WriteLine("Egg dead: " + abilityEgg.IsDead + ", its collider enabled: " + egg.GetComponent<BoxCollider2D>().enabled);
		Console.WriteLine("Gilbert's puke type: " + PlayerController.instance.currentPukeType + ", NewAbility played: " + PlayerController.instance.animator.GetBool("NewAbility"));

		Console.WriteLine("Start positions are restored");
		// A respawned Enemy returns to the position it had in Awake and clears its dead flag in
		// Enable.
		Messenger.Dispatch(new CRestoreStartPositions());
		Engine.Step(0.1f);
		Console.WriteLine("Egg dead: " + abilityEgg.IsDead + ", its collider enabled: " + egg.GetComponent<BoxCollider2D>().enabled);
	}
}
