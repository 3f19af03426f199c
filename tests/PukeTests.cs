/*
 * Checks the puke components: the bucket fill size saved to PlayerPrefs, death materials looked up
 * by type in the GameManager's PukeDatabase, ParticlePukeSystem playback, quality, collision mask
 * and collision messages, and the trigger that changes the player's puke type. Each test builds
 * and wires its objects by hand, activates them, then drives them with Messenger dispatches,
 * SendMessage trigger calls or Engine steps. PukeSystem builds the particle setup with the main
 * ParticleSystem either on the ParticlePukeSystem's own object or on a child, always with a sub
 * system under main, so tests can cover both layouts.
 */
using System.IO;
using System.Linq;
using SollaVik;
using UnityEngine;
using Xunit;
using Egg.Characters.Player;
using Egg.Managers;
using Egg.Messages;
using Egg.Puke;
using Framework.Utils;
using Puke;

namespace Egg.Tests
{
	public class PukeTests : Scene
	{
		[Fact]
		public void CharacterPukeBucket_saves_each_fill_size_and_shows_the_shells_fill()
		{
			PlayerPrefs.DeleteAll();
			// With PlayerPrefs cleared, no fill size is stored yet, and after one step the
			// bucket's fill object is hidden.
			Assert.False(CharacterPukeBucket.HasFillSize);
			Assert.Equal("", CharacterPukeBucket.FillSize);
			GameObject shell = Build("Bucket", null, typeof(BucketShell));
			GameObject fill = shell.GetComponent<BucketShell>().fill = Build("Fill", shell.transform);
			shell.SetActive(true);
			Build("GameManager", null, typeof(GameManager)).SetActive(true);
			Engine.Step(0.1f);
			Assert.False(fill.activeSelf);

			// The sizes map as 0 Small, 1 Medium and 7 Large, and -1 also gives Large. Select is
			// lazy, so the four dispatches happen only when ToArray runs inside the assertion.
			var sizes = new[] { 0, 1, 7, -1 }.Select(size =>
			{
				Messenger.Dispatch(new CSetBucketFilled { size = size });
				return CharacterPukeBucket.FillSize;
			});

			Assert.Equal(new[] { "Small", "Medium", "Large", "Large" }, sizes.ToArray());
			Assert.True(fill.activeSelf);
			Assert.Contains("pukeBucketFillSize\tLarge", File.ReadAllText("PlayerPrefs.txt"));
		}

		[Fact]
		public void DeathPuke_gives_every_renderer_the_types_death_material()
		{
			var sticky = new Material("StickyDeath");
			GameObject manager = Build("GameManager", null, typeof(GameManager));
			// Two entries show that the material is chosen by type, Sticky here, rather than taken
			// from the first entry.
			manager.GetComponent<GameManager>().pukeDatabase = new PukeDatabase
			{
				entries = new[] { new PukeDatabase.Entry { type = PukeType.Fire, deathMaterial = new Material("FireDeath") }, new PukeDatabase.Entry { type = PukeType.Sticky, deathMaterial = sticky } }
			};
			manager.SetActive(true);
			var death = Build("Death", null, typeof(DeathPuke)).GetComponent<DeathPuke>();
			death.particles = Build("Particles", death.transform, typeof(ParticleSystem), typeof(ParticleSystemRenderer)).GetComponent<ParticleSystem>();
			// This renderer sits under the particle system, a level below the splashes. The four
			// renderers checked are the particles, these drops and the two splashes, so nested
			// renderers must be reached too.
			Build("Drops", death.particles.transform, typeof(ParticleSystemRenderer));
			death.splashes = new[] { Build("A", death.transform, typeof(SpriteRenderer)), Build("B", death.transform, typeof(SpriteRenderer)) }.Select(go => go.GetComponent<SpriteRenderer>()).ToArray();
			death.gameObject.SetActive(true);

			death.SetPukeType(PukeType.Sticky);

			Assert.All(death.GetComponentsInChildren<Renderer>(), r => Assert.Same(sticky, r.material));
			Assert.Equal(4, death.GetComponentsInChildren<Renderer>().Length);
		}

		private static (ParticlePukeSystem, ParticleSystem, ParticleSystem) PukeSystem(bool mainOnOwnObject)
		{
			GameObject go = Build("Puke", null, mainOnOwnObject ? new[] { typeof(ParticleSystem), typeof(ParticlePukeSystem) } : new[] { typeof(ParticlePukeSystem) });
			ParticleSystem main = mainOnOwnObject ? go.GetComponent<ParticleSystem>() : Build("Main", go.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			ParticleSystem sub = Build("Sub", main.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			go.GetComponent<ParticlePukeSystem>().mainSystem = main;
			go.SetActive(true);
			return (go.GetComponent<ParticlePukeSystem>(), main, sub);
		}

		[Fact]
		public void ParticlePukeSystem_plays_stops_clears_and_sets_quality_and_mask()
		{
			var (puke, main, sub) = PukeSystem(true);

			// StartPuke plays both main and sub. Calling it while main is paused leaves main
			// paused, EndPuke stops both, and Reset clears the three emitted particles.
			puke.StartPuke();
			Assert.True(main.isPlaying && sub.isPlaying);
			main.Pause();
			puke.StartPuke();
			Assert.True(main.isPaused);
			puke.EndPuke();
			Assert.False(main.isPlaying || main.isPaused || sub.isPlaying);
			main.Emit(3);
			puke.Reset();
			Assert.Equal(0, main.particleCount);

			// Device quality (Low 0, Achromatic 1, High 2), low-quality collisions, collision quality (High 0, Medium 1, Low 2).
			foreach (var (quality, low, expected) in new[] { (2, false, 0), (1, false, 0), (0, false, 1), (1, true, 1), (0, true, 2) })
			{
				// The cases show that Low device quality drops collisions one step below High and
				// Achromatic. Turning on lowQualityCollisions drops each one step further, and sub
				// always matches main.
				puke.lowQualityCollisions = low;
				puke.SetQuality((QualityManager.DeviceQuality)quality);
				Assert.Equal((expected, expected), ((int)main.collision.quality, (int)sub.collision.quality));
			}
			// 1 << 5 is the mask 32, and it is applied to both main and sub.
			puke.SetCollisionMask(1 << 5);
			Assert.Equal((32, 32), ((int)main.collision.collidesWith, (int)sub.collision.collidesWith));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ParticlePukeSystem_sends_each_particle_collision_with_a_collider(bool mainOnOwnObject)
		{
			// Both layouts must produce the same NPukeCollision. The second event has no collider,
			// and sent holds only the first, so events without a collider send nothing.
			var (_, main, _) = PukeSystem(mainOnOwnObject);
			Collider2D wall = Build("Wall", null, typeof(BoxCollider2D)).GetComponent<Collider2D>();
			var sent = Record<NPukeCollision>(m => (m.collider, m.intersection, m.system));

			Engine.ParticleCollision(main, wall.gameObject, new ParticleCollisionEvent { colliderComponent = wall, intersection = new Vector3(1, 2, 0) }, new ParticleCollisionEvent());

			Assert.Equal(new object[] { (wall, new Vector3(1, 2, 0), main) }, sent);
		}

		[Fact]
		public void PlayerPukeTypeTrigger_changes_the_players_puke_type_once_per_delay()
		{
			GameObject player = Player(typeof(Animator), typeof(Controller2D), typeof(PlayerController));
			Collider2D entering = player.GetComponent<Collider2D>();
			var trigger = Build("Trigger", null, typeof(PlayerPukeTypeTrigger)).GetComponent<PlayerPukeTypeTrigger>();
			trigger.pukeType = PukeType.Fire;
			player.SetActive(true);
			trigger.gameObject.SetActive(true);

			// A collider without the Player tag leaves the type at Default. The player's first
			// entry sets Fire, and a second entry straight after, now set to Sticky, is ignored.
			// After one second of steps the next entry applies Sticky.
			trigger.SendMessage("OnTriggerEnter2D", Build("Crate", null, typeof(BoxCollider2D)).GetComponent<Collider2D>());
			Assert.Equal(PukeType.Default, PlayerController.instance.currentPukeType);
			trigger.SendMessage("OnTriggerEnter2D", entering);
			trigger.pukeType = PukeType.Sticky;
			trigger.SendMessage("OnTriggerEnter2D", entering);
			Assert.Equal(PukeType.Fire, PlayerController.instance.currentPukeType);
			Steps(2, 0.5f);
			trigger.SendMessage("OnTriggerEnter2D", entering);
			Assert.Equal(PukeType.Sticky, PlayerController.instance.currentPukeType);
		}
	}
}
