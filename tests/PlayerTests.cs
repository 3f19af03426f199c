/*
 * Drives the player-related components through scripted scenes and checks the results on animator
 * bools, active flags, positions, recorded messages and PlayerPrefs. Each test builds its objects
 * with the Scene helpers and wires their fields by hand before activating them. It then moves time
 * forward with Engine.Step or Steps and pushes events through Messenger.Dispatch or SendMessage
 * trigger calls. Gilbert gives the tests that use it an active player carrying an Animator, a
 * Controller2D, a PlayerController, and the BoxCollider2D and Player tag that Player adds. Scene
 * resets the engine before each test, but PlayerPrefs and static values such as
 * LoadManager.currentLevel outlive that reset, so tests that depend on them clear or set them
 * first.
 */
using System.IO;
using SollaVik;
using UnityEngine;
using Xunit;
using Egg.CameraSystem;
using Egg.Characters;
using Egg.Characters.Player;
using Egg.Managers;
using Egg.Messages;
using Egg.Player;
using Egg.Puke;
using Egg.UI;
using Egg.UI.Panels;
using Egg.World;

namespace Egg.Tests
{
	public class PlayerTests : Scene
	{
		/// <summary>
		/// Components are attached while the object is built and the object is activated only
		/// afterwards, so every component exists before any of them runs.
		/// </summary>
		private static GameObject Gilbert()
		{
			GameObject player = Player(typeof(Animator), typeof(Controller2D), typeof(PlayerController));
			player.SetActive(true);
			return player;
		}

		[Fact]
		public void MegaChicken_enters_walks_on_the_first_input_attacks_bodies_and_respawns()
		{
			GameObject player = Gilbert();
			player.transform.position = new Vector3(5, 0, 0);
			GameObject body = Build("Body", player.transform, typeof(BodyCollider));
			body.tag = "Player";
			GameObject chicken = Build("Chicken", null, typeof(MegaChickenBossChase), typeof(MegaChickenBossCollider));
			var chase = chicken.GetComponent<MegaChickenBossChase>();
			// The collider is linked to the chase script by hand so that trigger messages sent to
			// the chicken reach the chase logic.
			chicken.GetComponent<MegaChickenBossCollider>().megaChickenBossChaseScript = chase;
			Animator head = chase._chickenHeadAnimator = Build("Head", chicken.transform, typeof(Animator)).GetComponent<Animator>();
			Animator left = chase._chickenLegLeftAnimator = Build("LegL", chicken.transform, typeof(Animator)).GetComponent<Animator>();
			Animator right = chase._chickenLegRightAnimator = Build("LegR", chicken.transform, typeof(Animator)).GetComponent<Animator>();
			Build("Camera", null, typeof(CameraController)).SetActive(true);
			chicken.SetActive(true);
			// Input is blocked for two half-second steps to show that the entrance waits for
			// PlayerInputController. Entrance_start then turns on within one step of input being
			// allowed again.
			PlayerInputController.instance.isAcceptingInput = false;
			Steps(2, 0.5f);
			Assert.False(head.GetBool("Entrance_start"));
			PlayerInputController.instance.isAcceptingInput = true;
			Engine.Step(0.5f);
			Assert.True(head.GetBool("Entrance_start"));

			// The right and left inputs are dispatched back to back, but only the right leg runs
			// at once. The left leg's Run shows up only after the later steps, once the player has
			// moved to x=-5.
			Messenger.Dispatch(new CTriggerRightInput());
			player.transform.position = new Vector3(-5, 0, 0);
			Messenger.Dispatch(new CTriggerLeftInput());
			Assert.True(head.GetBool("Entrance_end") && right.GetBool("Run") && !left.GetBool("Run"));
			// Six half-second steps, three seconds in all, leave both legs Idle and the chicken
			// stopped at x=30.
			Steps(6, 0.5f);
			Assert.True(left.GetBool("Run") && left.GetBool("Idle") && right.GetBool("Idle"));
			Assert.Equal(30f, chicken.transform.position.x);

			// A hit from the player's own collider and a hit from an inactive body both leave
			// Attack unset. Only an active BodyCollider child tagged Player starts the attack.
			chicken.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
			body.SetActive(false);
			chicken.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
			Assert.False(head.GetBool("Attack"));
			body.SetActive(true);
			chicken.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
			Assert.True(head.GetBool("Attack"));

			// CRestoreStartPositions moves the chicken back to the origin and returns the
			// animators to the entrance state. A new right input then starts the right leg again,
			// so the chase can repeat after a respawn.
			Messenger.Dispatch(new CRestoreStartPositions());
			Assert.Equal(Vector3.zero, chicken.transform.position);
			Assert.True(head.GetBool("Entrance_start") && !head.GetBool("Attack") && !right.GetBool("Run"));
			Messenger.Dispatch(new CTriggerRightInput());
			Assert.True(right.GetBool("Run"));
		}

		[Fact]
		public void ChickenLegsBossLevelComplete_opens_the_chicken_then_completes_the_level()
		{
			GameObject ui = Build("UI", null, typeof(UIController));
			// The score panel starts inactive under an active UIController, so the test can see
			// the moment level completion shows it.
			GameObject score = Build("Score", ui.transform, typeof(ScorePanel));
			score.SetActive(false);
			ui.SetActive(true);
			PlayerController player = Gilbert().GetComponent<PlayerController>();
			GameObject end = Build("End", null, typeof(ChickenLegsBossLevelComplete));
			Animator chicken = end.GetComponent<ChickenLegsBossLevelComplete>().chickenAss = Build("Chicken", end.transform, typeof(Animator)).GetComponent<Animator>();
			end.SetActive(true);

			// Entering the trigger does four things at once: it blocks input, opens the chicken,
			// sets the player's MegaChickenLevelComplete bool and disables the Controller2D.
			end.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
			Assert.False(PlayerInputController.instance.isAcceptingInput);
			Assert.True(chicken.GetBool("Open") && player.animator.GetBool("MegaChickenLevelComplete"));
			Assert.False(player.controller.enabled);
			// After 39 steps of 0.1 s (3.9 s), LevelComplete and the score panel are still off.
			// After two more steps (4.1 s) both are on, so the delay ends between those two times.
			Steps(39, 0.1f);
			Assert.False(player.animator.GetBool("LevelComplete") || score.activeSelf);
			Steps(2, 0.1f);
			Assert.True(player.animator.GetBool("LevelComplete") && score.activeSelf);
		}

		[Fact]
		public void SuperSecretPickup_is_remembered_by_the_level()
		{
			// PlayerPrefs and the current LevelData are cleared first so that finds from earlier
			// tests don't count.
			PlayerPrefs.DeleteAll();
			LoadManager.currentLevel = new LevelData();
			GameObject pickup = Build("Secret", null, typeof(BoxCollider2D), typeof(Animator), typeof(SuperSecretPickup));
			GameObject manager = Build("GameManager", null, typeof(GameManager));
			manager.GetComponent<GameManager>().levelID = "Level7";
			var registered = Record<NRegisterCompletionistElement>(m => m.type);
			var found = Record<NSuperSecretPickup>(m => m);
			pickup.SetActive(true);
			manager.SetActive(true);
			Engine.Step(0.1f);

			Collider2D player = Gilbert().GetComponent<Collider2D>();
			pickup.SendMessage("OnTriggerEnter2D", player);
			// The second entry by the same player adds no registration and no pickup message, so
			// the secret counts once.
			pickup.SendMessage("OnTriggerEnter2D", player);
			Assert.Equal(new object[] { CompletionistTypes.SuperSecret }, registered);
			Assert.Single(found);
			Assert.True(pickup.GetComponent<Animator>().GetBool("Destroy") && !pickup.GetComponent<Animator>().GetBool("Gray"));
			// The scale is zeroed before Respawn so the assertion shows that Respawn restores it
			// to one.
			pickup.transform.localScale = Vector3.zero;
			pickup.GetComponent<SuperSecretPickup>().Respawn();
			Assert.Equal(Vector3.one, pickup.transform.localScale);

			// Engine.Reset clears the scene but not the saved state. A pickup built afterwards
			// therefore starts Gray, showing that the find was remembered.
			Engine.Reset();
			GameObject next = Build("Secret", null, typeof(BoxCollider2D), typeof(Animator), typeof(SuperSecretPickup));
			next.SetActive(true);
			Engine.Step(0.1f);
			Assert.True(next.GetComponent<Animator>().GetBool("Gray"));
		}

		[Fact]
		public void OnlyInNorwegian_follows_each_language_load()
		{
			// ENG is loaded before activation, so the starting visibility follows the current
			// language. Later loads toggle both objects with no step in between.
			TextManager.LoadLanguage(Languages.ENG);
			GameObject only = Build("Only", null, typeof(OnlyInNorwegian));
			GameObject negated = Build("Negated", null, typeof(OnlyInNorwegian));
			// negate is set through reflection with the Set helper and inverts which language
			// shows the object.
			Set(negated.GetComponent<OnlyInNorwegian>(), "negate", true);
			only.SetActive(true);
			negated.SetActive(true);
			Assert.Equal((false, true), (only.activeSelf, negated.activeSelf));

			TextManager.LoadLanguage(Languages.NOR);
			Assert.Equal((true, false), (only.activeSelf, negated.activeSelf));
			TextManager.LoadLanguage(Languages.ENG);
			Assert.Equal((false, true), (only.activeSelf, negated.activeSelf));
		}

		[Fact]
		public void StickyTutorialActivator_shows_the_panel_the_first_time_only_ever()
		{
			PlayerPrefs.DeleteAll();
			GameObject ui = Build("UI", null, typeof(UIController));
			GameObject panel = Build("Sticky", ui.transform, typeof(StickyTutorialPanel));
			panel.SetActive(false);
			ui.SetActive(true);
			var activator = new GameObject("Tutorial").AddComponent<StickyTutorialActivator>();

			// The second Activate does nothing even though the panel was hidden again, because the
			// first call saved didStickyTutorial as 1. The test reads that value from the
			// tab-separated PlayerPrefs.txt.
			activator.Activate();
			Assert.True(panel.activeSelf);
			panel.SetActive(false);
			activator.Activate();
			Assert.False(panel.activeSelf);
			Assert.Contains("didStickyTutorial\t1", File.ReadAllText("PlayerPrefs.txt"));
		}

		[Fact]
		public void PlayerCollisionDebugBreaker_breaks_on_Is_every_frame_and_on_Become_once()
		{
			Controller2D controller = Gilbert().GetComponent<Controller2D>();
			var breaker = new GameObject("Breaker").AddComponent<PlayerCollisionDebugBreaker>();
			// The expected counts are 0 while inactive and 1 once active, from below being
			// Is_True. When above turns true and left turns false, the count is 3. On the next
			// step it drops back to 1, because the Become states fire only on a change.
			breaker.above = PlayerCollisionDebugBreaker.DebugState.Become_True;
			breaker.below = PlayerCollisionDebugBreaker.DebugState.Is_True;
			breaker.left = PlayerCollisionDebugBreaker.DebugState.Become_False;
			controller.collisions.below = controller.collisions.left = true;

			// Counts how many Debug.Break lines one 0.1 s step writes to the console, which Output
			// captures.
			int Breaks() => Output(() => Engine.Step(0.1f)).Split("Debug.Break").Length - 1;
			int inactive = Breaks();
			breaker.active = true;
			int held = Breaks();
			controller.collisions.above = true;
			controller.collisions.left = false;
			int changed = Breaks();

			Assert.Equal(new[] { 0, 1, 3, 1 }, new[] { inactive, held, changed, Breaks() });
		}

		[Fact]
		public void SwimTrigger_sends_the_wave_height_while_standing_in_a_non_sticky_pool()
		{
			GameObject pool = Build("Pool", null, typeof(BoxCollider2D), typeof(DynamicPukePool));
			pool.transform.position = new Vector3(0, 2, 0);
			var puke = pool.GetComponent<DynamicPukePool>();
			puke.physsicsCollider = pool.GetComponent<Collider2D>();
			(puke.waveHeight, puke.waveLength, puke.waveSpeed) = (0.5f, 4, 1);
			GameObject swim = Build("Swim", pool.transform, typeof(SwimTrigger));
			swim.GetComponent<SwimTrigger>().waveHeightOffsett = 0.25f;
			pool.SetActive(true);
			GameObject player = Gilbert();
			player.transform.position = new Vector3(1, 0, 0);
			Controller2D controller = player.GetComponent<Controller2D>();
			Collider2D swimmer = player.GetComponent<Collider2D>();
			Engine.Step(0.5f);
			// The height is rounded to four decimals so that the float compares exactly with the
			// expected values.
			var sent = Record<NPlayerHitPool>(m => ((float)System.Math.Round(m.surfaceWaveHeight, 4), m.exit));

			// The first stay sends nothing because the player isn't standing on the pool's
			// collider. After belowCollider is set, a stay sends the height with exit false and
			// the exit sends it with exit true. Once the pool is Sticky, a stay sends nothing.
			swim.SendMessage("OnTriggerStay2D", swimmer);
			controller.collisions.belowCollider = puke.physsicsCollider;
			swim.SendMessage("OnTriggerStay2D", swimmer);
			swim.SendMessage("OnTriggerExit2D", swimmer);
			puke.pukeType = PukeType.Sticky;
			swim.SendMessage("OnTriggerStay2D", swimmer);

			Assert.Equal(new object[] { (2.6036f, false), (2.6036f, true) }, sent);
		}
	}
}
