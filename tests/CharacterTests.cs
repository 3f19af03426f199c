/*
 * Checks the character scripts by building small object trees with the Scene helpers and driving
 * them with SendMessage, Messenger.Dispatch and timed frames. Record lists capture the messages
 * that come back, in order, for comparison. EggLevel prepares a player and an ability egg;
 * AuntLevel prepares an aunt boss with one bullet, eleven muzzles, a two-point path and two
 * states. Boss timing uses 0.125 s steps, so 4 steps make 0.5 s and land on whole 0.25 s
 * intervals.
 */
using System.Collections.Generic;
using System.Linq;
using SollaVik;
using UnityEngine;
using Xunit;
using Egg.AnimatorUtilities;
using Egg.CharacterController;
using Egg.Characters;
using Egg.Characters.Ability;
using Egg.Characters.Objects;
using Egg.Characters.Player;
using Egg.Messages;
using Egg.Puke;

namespace Egg.Tests
{
	public class CharacterTests : Scene
	{
		[Fact]
		public void CharacterStates_give_each_character_its_own_states_and_None_all()
		{
			// None is expected to hold every state of these seven characters plus seven of its
			// own, so adding a character or a None state means changing this list or the 7 below.
			var ids = new[] { CharacterID.Gilbert, CharacterID.AbilityEgg, CharacterID.PunkerGuy, CharacterID.EggShooter, CharacterID.EggCrusher, CharacterID.ClubGuy, CharacterID.MegaChickenLegs };

			Assert.Equal(new[] { "CrackOpen", "CrackTop", "CrackBody" }, CharacterStates.GetTriggerNames(CharacterID.AbilityEgg));
			// Range(600, 9) is 600 to 608, and Range(300, 6) is 300 to 305.
			Assert.Equal(Enumerable.Range(600, 9), CharacterStates.GetValues(CharacterID.ClubGuy));
			Assert.Equal(Enumerable.Range(300, 6), CharacterStates.GetValues(CharacterID.PunkerGuy));
			Assert.Equal(7 + ids.Sum(id => CharacterStates.GetValues(id).Count), CharacterStates.GetValues(CharacterID.None).Count);
		}

		[Fact]
		public void CharacterAnimatorEventReceiver_sends_from_the_character_unless_dummy()
		{
			GameObject gilbert = Build("Gilbert", null, typeof(Character));
			gilbert.GetComponent<Character>().id = CharacterID.Gilbert;
			// Both receivers sit under the object carrying Character, and the messages are
			// expected to point at that object, not at the receiver's own.
			GameObject body = Build("Body", gilbert.transform, typeof(CharacterAnimatorEventReceiver));
			GameObject dummy = Build("Dummy", gilbert.transform, typeof(CharacterAnimatorEventReceiver));
			dummy.GetComponent<CharacterAnimatorEventReceiver>().dummy = true;
			var sent = Record<NAnimatorEvent>(m => (m.target, m.animEvent));
			var audio = Record<AAnimatorEvent>(m => (m.character, m.characterID, m.animEvent));
			var simple = Record<AAnimatorSimpleEvent>(m => (m.target, m.animEvent));

			// The dummy sends first, so the one entry each list may hold must come from body;
			// "None" and "Nonsense" are expected to send nothing, leaving only Footstep.
			foreach (GameObject receiver in new[] { dummy, body })
			{
				foreach (string value in new[] { "Footstep", "None", "Nonsense" })
					receiver.SendMessage("AnimationEventListener", value);
				receiver.SendMessage("AudioAnimationEnumEventListener", CharacterAnimatorEvent.Jump);
				receiver.SendMessage("AudioSimpleAnimationEnumEventListener", CharacterAnimatorEvent.Land);
			}

			Assert.Equal(new object[] { (gilbert, CharacterAnimatorEvent.Footstep) }, sent);
			// The audio message carries the Character component and the id set on it above,
			// Gilbert.
			Assert.Equal(new object[] { (gilbert.GetComponent<Character>(), CharacterID.Gilbert, CharacterAnimatorEvent.Jump) }, audio);
			Assert.Equal(new object[] { (gilbert, CharacterAnimatorEvent.Land) }, simple);
		}

		[Fact]
		public void CharacterAnimatorEventStateMachine_sends_start_and_one_end_per_entry()
		{
			Animator animator = Build("Egg", null, typeof(Animator)).GetComponent<Animator>();
			var state = new CharacterAnimatorEventStateMachine { animEventOnStart = CharacterAnimatorEvent.Jump, animEventOnEnd = CharacterAnimatorEvent.Land };
			var sent = Record<NAnimatorEvent>(m => (m.target.name, m.animEvent));
			var info = new AnimatorStateInfo();

			state.OnStateEnter(animator, info, 0);
			// Normalized time passes 1 twice (1.2 and 2.5) before the exit, yet only one Land is
			// expected per entry, and the second entry sends Jump again.
			foreach (float time in new[] { 0.5f, 1.2f, 2.5f })
				state.OnStateUpdate(animator, new AnimatorStateInfo { normalizedTime = time }, 0);
			state.OnStateExit(animator, info, 0);
			state.OnStateEnter(animator, info, 0);
			state.OnStateExit(animator, info, 0);

			// No receiver was added, so one is expected to be created on the animator's object,
			// whose name "Egg" the messages carry.
			Assert.NotNull(animator.GetComponent<CharacterAnimatorEventReceiver>());
			Assert.Equal(new object[] { ("Egg", CharacterAnimatorEvent.Jump), ("Egg", CharacterAnimatorEvent.Land), ("Egg", CharacterAnimatorEvent.Jump), ("Egg", CharacterAnimatorEvent.Land) }, sent);
		}

		/// <summary>
		/// Top is a child of the egg and becomes active with it; one 0.1 s frame runs after
		/// activation before the parts are returned.
		/// </summary>
		private (PlayerController, AbilityEnemy, GameObject) EggLevel(PukeType pukeType)
		{
			GameObject player = Player(typeof(Animator), typeof(Controller2D), typeof(PlayerController));
			GameObject egg = Build("Egg", null, typeof(Animator), typeof(BoxCollider2D), typeof(AbilityEnemy));
			egg.GetComponent<AbilityEnemy>().pukeTypeTarget = pukeType;
			GameObject top = Build("Top", egg.transform, typeof(BoxCollider2D), typeof(AbilityKillCollider));
			foreach (GameObject go in new[] { player, egg })
				go.SetActive(true);
			Engine.Step(0.1f);
			return (player.GetComponent<PlayerController>(), egg.GetComponent<AbilityEnemy>(), top);
		}

		[Fact]
		public void AbilityEnemy_cracked_from_the_top_gives_its_type_and_comes_back_on_another()
		{
			var (player, egg, top) = EggLevel(PukeType.Fire);
			// The selector reads the animator when the message arrives, so (true, false) means the
			// message goes out after CrackTop is set and before CrackBody.
			var abilities = Record<CTriggerAbilityEggCrack>(m => (egg.animator.GetBool("CrackTop"), egg.animator.GetBool("CrackBody")));
			Collider2D playerCollider = player.GetComponent<Collider2D>();

			// A touch on the egg's own collider must not crack it; only the top collider does.
			egg.SendMessage("OnTriggerEnter2D", playerCollider);
			Assert.False(egg.IsDead);
			top.SendMessage("OnTriggerEnter2D", playerCollider);
			// The repeated top touch is expected to do nothing, as only one entry is recorded.
			top.SendMessage("OnTriggerEnter2D", playerCollider);

			Assert.Equal(new object[] { (true, false) }, abilities);
			Assert.True(egg.animator.GetBool("CrackBody") && egg.IsDead);
			Assert.False(egg.GetComponent<Collider2D>().enabled);
			Assert.Equal(PukeType.Fire, player.currentPukeType);
			Assert.True(player.animator.GetBool("NewAbility"));

			// Fire is the egg's own type, which the player now holds, so the egg stays cracked;
			// another type, here Sticky, restores the egg and its collider so it can be cracked
			// again.
			Messenger.Dispatch(new CChangePukeType { type = PukeType.Fire });
			Assert.True(egg.IsDead);
			Messenger.Dispatch(new CChangePukeType { type = PukeType.Sticky });
			Assert.False(egg.IsDead);
			Assert.True(egg.GetComponent<Collider2D>().enabled);
			top.SendMessage("OnTriggerEnter2D", playerCollider);
			Assert.Equal(2, abilities.Count);
		}

		[Fact]
		public void AbilityEnemy_of_the_AuntBoss_type_bands_with_Rainbow_and_cracks_at_a_Rocket_touch()
		{
			var (player, egg, _) = EggLevel(PukeType.AuntBoss);
			// An AuntBoss egg is expected to set the Rainbow flag on its animator rather than an
			// AuntBoss one.
			Assert.True(egg.animator.GetBool("TypeRainbow") && !egg.animator.GetBool("TypeAuntBoss"));
			Messenger.Dispatch(new CChangePukeType { type = PukeType.Rocket });

			// Unlike the Fire egg, this one is touched on its body, with the player on Rocket, and
			// is expected to crack and hand over its type.
			egg.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());

			Assert.True(egg.IsDead);
			Assert.Equal(PukeType.AuntBoss, player.currentPukeType);
		}

		private AuntBoss AuntLevel()
		{
			GameObject aunt = Build("Aunt", null, typeof(Animator), typeof(BoxCollider2D), typeof(Controller2D), typeof(AuntBoss));
			var boss = aunt.GetComponent<AuntBoss>();
			Bullet bullet = Build("Bullet", null, typeof(Bullet)).GetComponent<Bullet>();
			bullet.speed = 10;
			boss.bullets = new List<Bullet> { bullet };
			boss.bulletStartPoints = Enumerable.Range(0, 11).Select(i => Build("Muzzle" + i, aunt.transform, typeof(ParticleSystem)).transform).ToList();
			var path = Build("Path", null, typeof(PatrolPath)).GetComponent<PatrolPath>();
			Build("A", path.transform).transform.position = new Vector3(0, 3, 0);
			Build("B", path.transform).transform.position = new Vector3(4, 3, 0);
			// Set writes the field named states; the first state takes four hits, its 11-character
			// first row matches the eleven muzzles, and the row "bad" is expected to be reported.
			Set(boss, "states", new List<BossState>
			{
				new BossState
				{
					stateHealth = 4,
					sequence = new List<StateSequence> { new StateSequence { time = 100, path = path, movementSpeed = 10, interval = 0.25f, pattern = "0**********\nbad" } },
					revengeSequence = new StateSequence { time = 1, interval = 10, pattern = "*******0*" }
				},
				new BossState { stateHealth = 2, sequence = new List<StateSequence> { new StateSequence { time = 100, interval = 1, pattern = "" } }, revengeSequence = new StateSequence { pattern = "" } }
			});
			aunt.SetActive(true);
			path.gameObject.SetActive(true);
			return boss;
		}

		[Fact]
		public void AuntBoss_fires_its_pattern_rows_past_its_pools_and_flies_to_then_along_its_path()
		{
			AuntBoss boss = AuntLevel();
			var fired = Record<AAuntBulletFire>(m => m.muzzle.name);

			string output = Output(() => Steps(4, 0.125f));

			Assert.Contains("aunt sequence line 'bad' is wrong!", output);
			Assert.Equal(new object[] { "Muzzle0", "Muzzle0" }, fired);
			// At movement speed 10 the boss covers 5 units in 0.5 s: 3 from the origin up to A at
			// (0, 3), then 2 along towards B, giving (2, 3).
			Assert.True((boss.transform.position - new Vector3(2, 3, 0)).magnitude < 1e-4f, boss.transform.position.ToString());
			Bullet[] bullets = Object.FindObjectsOfType<Bullet>();
			Assert.Equal(2, bullets.Length);
			Assert.Contains(bullets, b => (b.transform.position - new Vector3(3.75f, 1.25f, 0)).magnitude < 1e-4f);
			// 4 + 220 frames of 0.125 s make 28 s, and 112 is 28 / 0.25: one shot per interval
			// over the whole run, with no interval spent on the rejected row.
			Steps(220, 0.125f);
			Assert.Equal(112, fired.Count);
		}

		[Fact]
		public void AuntBoss_hits_take_it_through_its_states_to_its_death()
		{
			AuntBoss boss = AuntLevel();
			Steps(4, 0.125f);
			var sent = new[] { Record<AAuntGlassBreak>(m => "glass"), Record<AAuntFaceBreak>(m => "face"), Record<AAuntStateChanged>(m => "state"),
				Record<CSetShieldState>(m => "shield " + m.state), Record<AAuntGetHit>(m => "hit"), Record<AAuntDeath>(m => "death") };

			for (int i = 0; i < 4; i++)
				boss.Kill();
			// With stateHealth 4, the four kills give four hits, three glass breaks, one face
			// break, one state change and one shield message, and clear every bullet.
			Assert.Equal(new[] { 3, 1, 1, 1, 4, 0 }, sent.Select(l => l.Count));
			Assert.Empty(Object.FindObjectsOfType<Bullet>());
			Vector3 hitAt = boss.transform.position;
			// The boss is expected to hold still for 2 s, then head back to the origin, a quarter
			// of the way there after 1 s and arriving after 2 s.
			Steps(16, 0.125f);
			Assert.Equal(hitAt, boss.transform.position);
			Steps(8, 0.125f);
			Assert.True((boss.transform.position - hitAt * 0.75f).magnitude < 1e-4f, boss.transform.position.ToString());
			Steps(8, 0.125f);
			Assert.Equal(Vector3.zero, boss.transform.position);

			boss.Kill();
			// One kill in the second state raises both counters; Respawn is expected to step each
			// back by one rather than reset it.
			Assert.Equal((5, 2), (boss.animator.GetInteger("GlassBreak"), boss.animator.GetInteger("FaceBreak")));
			boss.Respawn();
			Assert.Equal((4, 1), (boss.animator.GetInteger("GlassBreak"), boss.animator.GetInteger("FaceBreak")));
			boss.Kill();
			boss.Kill();
			// Of these three kills, two count as hits and one as the death, which also sets the
			// Death bool.
			Assert.Equal(new[] { 3, 3, 2, 2, 6, 1 }, sent.Select(l => l.Count));
			Assert.True(boss.IsDead && boss.animator.GetBool("Death"));
		}

		[Fact]
		public void AuntBoss_raised_shield_plays_revenge_and_its_bullet_on_the_player_stops_it()
		{
			AuntBoss boss = AuntLevel();
			Steps(2, 0.125f);
			var fired = Record<AAuntBulletFire>(m => m.muzzle.name);

			// Lowering then raising the shield starts the revenge sequence; with time 1 and
			// interval 10 it fires once, from Muzzle8, before the main pattern's Muzzle0 returns.
			Messenger.Dispatch(new CSetShieldState { state = false });
			Messenger.Dispatch(new CSetShieldState { state = true });
			Steps(9, 0.125f);
			Assert.Equal(new object[] { "Muzzle8", "Muzzle0" }, fired);

			// A bullet reaching the player is expected to clear every bullet and disable the boss
			// within 0.5 s, so no further shot follows.
			Object.FindObjectsOfType<Bullet>()[0].SendMessage("OnTriggerEnter2D", Player().GetComponent<Collider2D>());
			Steps(4, 0.125f);
			Assert.Empty(Object.FindObjectsOfType<Bullet>());
			Assert.False(boss.enabled);
			Assert.Equal(2, fired.Count);
		}
	}
}
