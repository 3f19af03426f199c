/*
 * Checks the shared framework pieces: the Messenger, ObjectPool, geometry and debug helpers, input
 * and secret triggers, respawning, camera-bound objects and particle scripts. Each test builds
 * objects with the Scene helpers, activates them and advances time with Engine.Step or Steps. It
 * then reads back positions, components, captured messages or printed Output. Passing an existing
 * list as Record's last argument gathers several message types into that one list, keeping their
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SollaVik;
using UnityEngine;
using Xunit;
using Egg.AnimatorUtilities;
using Egg.Characters.Objects;
using Egg.Messages;
using DefaultNamespace;

namespace Egg.Tests
{
	public class FrameworkTests : Scene
	{
		[Fact]
		public void Messenger_delivers_by_runtime_type_and_lets_a_listener_remove_listeners()
		{
			var calls = new List<string>();
			Messenger.MessageDelegate<CTriggerRightInput> second = m => calls.Add("second");
			Messenger.MessageDelegate<CTriggerRightInput> first = null;
			// first is added twice and removes both itself and second while it runs; the lone
			// "first" expected means no removed listener runs later in that dispatch, and the
			// second Dispatch reaches none.
			first = m =>
			{
				calls.Add("first");
				Messenger.RemoveListener(second);
				Messenger.RemoveListener(first);
			};
			Messenger.AddListener(first);
			Messenger.AddListener(first);
			Messenger.AddListener(second);

			// Typed as the base Message, so only delivery by runtime type reaches the
			// CTriggerRightInput listeners.
			Message msg = new CTriggerRightInput();
			Messenger.Dispatch(msg);
			Messenger.Dispatch(msg);

			Assert.Equal(new[] { "first" }, calls);
		}

		[Fact]
		public void Messenger_drops_the_listener_of_a_destroyed_component()
		{
			GameObject player = Player(typeof(Animator), typeof(Egg.Characters.Player.PlayerController));
			player.SetActive(true);
			UnityEngine.Object.Destroy(player);

			Messenger.Dispatch(new CChangePukeType { type = Puke.PukeType.Fire });

			// The component can still be read after Destroy, which shows its listener never ran:
			// the type stays Default rather than Fire.
			Assert.Equal(Puke.PukeType.Default, player.GetComponent<Egg.Characters.Player.PlayerController>().currentPukeType);
		}

		[Fact]
		public void ObjectPool_hands_out_free_copies_and_frees_inactive_ones_only_without_the_push_model()
		{
			Bullet prefab = Build("Bullet", null, typeof(Bullet)).GetComponent<Bullet>();
			foreach (bool push in new[] { true, false })
			{
				// The 1 is expected to cap the pool at one copy, so the second Spawn leaves b null
				// while a is out.
				var pool = new ObjectPool<Bullet>(new GameObject("Pool").transform, prefab, 1, push);
				Bullet a = null, b = null;
				pool.Spawn(ref a);
				pool.Spawn(ref b);
				Assert.True(a.gameObject.activeSelf);
				Assert.Null(b);
				a.gameObject.SetActive(false);
				pool.Spawn(ref b);
				// With push on, a copy that merely goes inactive is not taken back, so b stays
				// null; without it, the inactive a is handed out again.
				Assert.Equal(push ? null : a, b);
			}
		}

		[Fact]
		public void ExtrudePolygon_moves_corners_outward_whatever_the_winding()
		{
			var square = new[] { new Vector2(0, 0), new Vector2(2, 0), new Vector2(2, 2), new Vector2(0, 2) };
			foreach (Vector2[] points in new[] { square, square.Reverse().ToArray() })
			{
				// Moving a square's corner √2 out along its diagonal puts each edge 1 further out,
				// and Vector2.one is added afterwards: (0, 0) goes to (-1, -1), then (0, 0), and
				// (2, 2) ends at (4, 4); both windings must agree.
				Vector2[] result = GeometryHelper.ExtrudePolygon(points, 1.41421356f, p => p + Vector2.one);
				for (int i = 0; i < points.Length; i++)
				{
					Vector2 expected = points[i] + (points[i] - Vector2.one).normalized * 1.41421356f + Vector2.one;
					Assert.True((result[i] - expected).magnitude < 1e-4f, result[i] + " " + expected);
				}
			}
		}

		[Fact]
		public void DebugInputEventSender_sends_one_jump_per_tick()
		{
			var sender = Build("Debug", null, typeof(DebugInputEventSender)).GetComponent<DebugInputEventSender>();
			sender.gameObject.SetActive(true);
			var jumps = Record<CTriggerJumpInput>(m => m.isKeyDown);

			sender.jump = true;
			// Two frames pass with jump set, yet one message is expected and the flag is cleared.
			Steps(2, 0.1f);

			Assert.Single(jumps);
			Assert.False(sender.jump);
		}

		[Theory]
		[InlineData(typeof(PlayerAutoJumpTrigger), false, "Jump")]
		[InlineData(typeof(PlayerAutoturnTrigger), false, "Turn")]
		[InlineData(typeof(PlayerInputTrigger), true, "Left")]
		[InlineData(typeof(PlayerInputTrigger), false, "Right")]
		public void Input_triggers_press_on_enter_and_release_on_exit_once_per_delay(Type trigger, bool left, string key)
		{
			var sent = Record<CTriggerJumpInput>(m => "Jump " + m.isKeyDown);
			// Passing sent gathers all four message types into one list, so the assert also checks
			// their order.
			Record<CTriggerChangeDirectionInput>(m => "Turn " + m.isKeyDown, sent);
			Record<CTriggerLeftInput>(m => "Left " + m.isKeyDown, sent);
			Record<CTriggerRightInput>(m => "Right " + m.isKeyDown, sent);
			GameObject go = Build("Trigger", null, trigger);
			if (left)
				go.GetComponent<PlayerInputTrigger>().left = true;
			go.SetActive(true);
			Collider2D player = Player().GetComponent<Collider2D>();
			Collider2D crate = Build("Crate", null, typeof(BoxCollider2D)).GetComponent<Collider2D>();

			// The crate is not the player, so its enter and exit send nothing; the doubled player
			// enter and exit send one press and one release.
			go.SendMessage("OnTriggerEnter2D", crate);
			go.SendMessage("OnTriggerExit2D", crate);
			go.SendMessage("OnTriggerEnter2D", player);
			go.SendMessage("OnTriggerEnter2D", player);
			go.SendMessage("OnTriggerExit2D", player);
			go.SendMessage("OnTriggerExit2D", player);
			// After 1 s of frames, another enter presses again.
			Steps(2, 0.5f);
			go.SendMessage("OnTriggerEnter2D", player);

			Assert.Equal(new object[] { key + " True", key + " False", key + " True" }, sent);
		}

		[Fact]
		public void AnimatorEventReceiver_addresses_the_receiver_or_its_own_object()
		{
			GameObject clip = Build("Clip", null, typeof(AnimatorEventReceiver));
			GameObject door = new GameObject("Door");
			var targets = Record<NSimpleAnimatorEvent>(m => (m.target, m.animEvent));

			clip.SendMessage("AnimationEnumEventListener", AnimatorEvent.Open);
			// Set writes the field named _receiver; before it, the message targets the clip's own
			// object, and after it, the door.
			Set(clip.GetComponent<AnimatorEventReceiver>(), "_receiver", door);
			clip.SendMessage("AnimationEnumEventListener", AnimatorEvent.Close);

			Assert.Equal(new object[] { (clip, AnimatorEvent.Open), (door, AnimatorEvent.Close) }, targets);
		}

		[Fact]
		public void Restoring_start_positions_respawns_every_respawnable_in_the_zone()
		{
			GameObject zone = Build("Zone", null);
			GameObject door = Build("Door", zone.transform, typeof(ActivatedRespawner));
			// awakeActive is set while the door starts inactive, so restoring start positions is
			// expected to switch it on.
			Set(door.GetComponent<ActivatedRespawner>(), "awakeActive", true);
			door.SetActive(false);
			GameObject secret = Build("Secret", zone.transform, typeof(BoxCollider2D), typeof(SecretTrigger));
			var trigger = secret.GetComponent<SecretTrigger>();
			trigger.Circles = Build("Circles", secret.transform);
			trigger.Sparcles = Build("Sparcles", secret.transform);
			int entered = 0, respawned = 0;
			trigger.OnPlayerEnter.AddListener(() => entered++);
			trigger.OnRespawn.AddListener(() => respawned++);
			GameObject sparks = Build("Sparks", zone.transform, typeof(ParticleSystemTrigger));
			GameObject respawner = Build("Respawner", null, typeof(Respawner));
			respawner.GetComponent<Respawner>().respawnZoneParent = zone.transform;
			foreach (GameObject go in new[] { zone, respawner })
				go.SetActive(true);
			var paths = Record<ASecretPathActivated>(m => m.target);
			Engine.Step(0.1f);
			Collider2D player = Player().GetComponent<Collider2D>();

			// The crate and the repeated player enter are both ignored: entered counts 1, one path
			// message names the secret, Circles shows and Sparcles hides.
			secret.SendMessage("OnTriggerEnter2D", Build("Crate", null, typeof(BoxCollider2D)).GetComponent<Collider2D>());
			secret.SendMessage("OnTriggerEnter2D", player);
			secret.SendMessage("OnTriggerEnter2D", player);
			sparks.GetComponent<ParticleSystemTrigger>().ActivateTrigger();
			Assert.Equal(1, entered);
			Assert.Equal(new object[] { secret.transform }, paths);
			Assert.True(trigger.Circles.activeSelf && !trigger.Sparcles.activeSelf);
			Assert.True(sparks.GetComponent<ParticleSystem>().isPlaying);

			// Restoring reverses the secret: the door comes on, OnRespawn runs once, Circles
			// hides, Sparcles shows, the sparks pause, and the player may enter again.
			Messenger.Dispatch(new CRestoreStartPositions());
			Assert.True(door.activeSelf);
			Assert.Equal(1, respawned);
			Assert.True(!trigger.Circles.activeSelf && trigger.Sparcles.activeSelf);
			Assert.True(sparks.GetComponent<ParticleSystem>().isPaused);
			secret.SendMessage("OnTriggerEnter2D", player);
			Assert.Equal(2, entered);
		}

		[Fact]
		public void CoroutineHelper_made_on_demand_runs_a_coroutine_over_frames()
		{
			var steps = new List<int>();
			IEnumerator Routine()
			{
				steps.Add(1);
				yield return null;
				steps.Add(2);
				yield return new WaitForSeconds(1f);
				steps.Add(3);
			}
			Assert.False(CoroutineHelper.HasInstance);

			// Reading instance creates the helper, and the routine runs up to its first yield at
			// once.
			CoroutineHelper.instance.StartCoroutine(Routine());
			Assert.True(CoroutineHelper.HasInstance);
			Assert.Equal(new[] { 1 }, steps);
			Engine.Step(0.1f);
			Assert.Equal(new[] { 1, 2 }, steps);
			// The one-second wait begins in the 0.1 s frame; 0.5 s later it has not ended, and 0.6
			// s more, 1.1 s in all, finishes it.
			Engine.Step(0.5f);
			Assert.Equal(2, steps.Count);
			Engine.Step(0.6f);
			Assert.Equal(new[] { 1, 2, 3 }, steps);
		}

		[Fact]
		public void Debug_helpers_log_and_draw_what_they_measure()
		{
			GameObject logger = Build("Logger", null, typeof(DebugDistLogger), typeof(DirGizmo));
			logger.GetComponent<DebugDistLogger>().other = new GameObject("Other").transform;
			logger.GetComponent<DebugDistLogger>().other.position = new Vector3(3, 4, 0);
			// The other point (3, 4, 0) is 5 from the logger at the origin; a 90° turn about z
			// turns right, (1, 0, 0), into (0, 1, 0), the ray the gizmo is expected to draw.
			logger.transform.localRotation = Quaternion.Euler(0, 0, 90);
			logger.SetActive(true);

			string output = Output(() =>
			{
				Engine.Step(0.1f);
				logger.SendMessage("OnDrawGizmos");
				DebugDrawer.DrawX(new Vector2(1, 1), 1, Color.red, 0);
				DebugDrawer.DrawCircle(Vector2.zero, 2, Color.red, 0, 4);
				DebugDrawer.DrawCircle(Vector2.zero, 2, Color.red, 0, 0);
			});

			string[] lines = output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal("Dist: 5", lines[0]);
			Assert.StartsWith("Gizmos.DrawRay (0.00, 0.00, 0.00) (0.00, 1.00, 0.00) RGBA(0.000, 1.000", lines[1]);
			// DrawX at (1, 1) with size 1 is expected to draw its first line from (0, 0) to (2,
			// 2).
			Assert.StartsWith("DrawLine (0.00, 0.00, 0.00) (2.00, 2.00, 0.00)", lines[2]);
			// Eight lines fit one distance line, one ray, two lines for the X, four for the circle
			// given 4 as last argument and none for the one given 0.
			Assert.Equal(8, lines.Length);
		}

		[Fact]
		public void Vector2Comparer_makes_equal_vectors_one_key()
		{
			// Two of the three vectors are equal, so the comparer must merge them into one key.
			var set = new HashSet<Vector2>(Vector2Comparer.Instance) { new Vector2(1, 2), new Vector2(1, 2), new Vector2(2, 1) };

			Assert.Equal(2, set.Count);
		}

		[Fact]
		public void TransportBelt_carries_the_riders_inside_its_extruded_terrain()
		{
			GameObject belt = Build("Belt", null, typeof(TransportBelt));
			belt.transform.position = new Vector3(10, 0, 0);
			var transport = belt.GetComponent<TransportBelt>();
			transport.passengerMovement = new Vector2(2, 0);
			GameObject terrain = Build("Terrain", belt.transform, typeof(Ferr2DT_PathTerrain));
			// The terrain sits 1 to the right of the belt, so its path is expected in the belt's
			// trigger shifted by (1, 0).
			terrain.transform.localPosition = new Vector3(1, 0, 0);
			terrain.GetComponent<Ferr2DT_PathTerrain>().pathPoints.AddRange(new[] { new Vector2(0, 0), new Vector2(4, 0), new Vector2(4, 1), new Vector2(0, 1) });
			GameObject rider = Build("Rider", null, typeof(BoxCollider2D), typeof(Controller2D));
			Collider2D riding = rider.GetComponent<Collider2D>();
			foreach (GameObject go in new[] { belt, rider })
				go.SetActive(true);
			Engine.Step(0.5f);

			var trigger = belt.GetComponent<PolygonCollider2D>();
			// Path corner (0, 0), shifted by (1, 0) and pushed 0.5 out along its diagonal, 0.5 /
			// √2 ≈ 0.35355 on each axis, gives the expected first point.
			Assert.True((trigger.GetPath(0)[0] - new Vector2(1 - 0.35355f, -0.35355f)).magnitude < 1e-4f);
			Assert.True(trigger.isTrigger);
			Assert.True(terrain.GetComponent<Ferr2DT_PathTerrain>().splitCorners);
			Assert.Same(terrain.GetComponent<PolygonCollider2D>(), transport.platformCollider);

			belt.SendMessage("OnTriggerEnter2D", riding);
			belt.SendMessage("OnTriggerEnter2D", riding);
			Engine.Step(0.5f);
			// The doubled enter counts once: passengerMovement (2, 0) over 0.5 s moves the rider
			// 1, not 2.
			Assert.Equal(new Vector3(1, 0, 0), rider.transform.position);
			Assert.Same(transport.platformCollider, rider.GetComponent<Controller2D>().collisions.belowCollider);
			belt.SendMessage("OnTriggerExit2D", riding);
			Engine.Step(0.5f);
			belt.SendMessage("OnTriggerEnter2D", riding);
			transport.Respawn();
			Engine.Step(0.5f);
			// After the exit the rider stays put, and Respawn is expected to drop the rider that
			// re-entered, so the last frame moves nothing.
			Assert.Equal(new Vector3(1, 0, 0), rider.transform.position);

			GameObject bare = Build("Bare", null, typeof(TransportBelt));
			bare.SetActive(true);
			// A belt with no terrain child is expected to log that it cannot build its trigger.
			Assert.Contains("Unable to autoGenerate passengerTrigger (Bare)", Output(() => Engine.Step(0.1f)));
		}

		[Fact]
		public void Parallax_layers_follow_the_camera_that_follows_the_player()
		{
			GameObject root = Build("Background", null);
			GameObject target = Build("Target", root.transform, typeof(ParalaxTarget));
			GameObject layer = Build("Hills", root.transform, typeof(Paralaxer));
			var paralaxer = layer.GetComponent<Paralaxer>();
			paralaxer.target = target.transform;
			paralaxer.Scale = new Vector2(0.5f, 0.25f);
			paralaxer.Offsett = new Vector2(2, 1);
			layer.transform.position = new Vector3(0, 0, 5);
			GameObject player = Build("Gilbert", null);
			player.transform.position = new Vector3(20, 8, 0);
			GameObject cam = Build("Camera", null, typeof(Camera), typeof(Egg.CameraSystem.CameraController));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.GetComponent<Egg.CameraSystem.CameraController>().target = player.transform;
			foreach (GameObject go in new[] { root, cam })
				go.SetActive(true);

			Engine.Step(0.1f);

			Assert.Equal(new Vector3(20, 8, -10), cam.transform.position);
			Assert.Equal(new Vector3(20, 8, 0), target.transform.position);
			// The camera copies the player's x and y and keeps its z of -10; the layer's 12 and 3
			// fit 20 × 0.5 + 2 and 8 × 0.25 + 1, and it keeps its z of 5.
			Assert.Equal(new Vector3(12, 3, 5), layer.transform.position);
		}

		[Theory]
		[InlineData(true, false)]
		[InlineData(false, true)]
		public void PositionAtFarFrustum_covers_the_view_at_its_clip_plane(bool orthographic, bool isNearPlane)
		{
			GameObject cam = Build("Camera", null, typeof(Camera));
			cam.tag = "MainCamera";
			cam.GetComponent<Camera>().orthographic = orthographic;
			cam.transform.position = new Vector3(1, 2, -10);
			GameObject plane = Build("Plane", null, typeof(PositionAtFarFrustum));
			plane.GetComponent<PositionAtFarFrustum>().isNearPlane = isNearPlane;
			cam.SetActive(true);
			plane.SetActive(true);
			Engine.Step(0.1f);

			Messenger.Dispatch(new NCameraMoved());

			float distance = isNearPlane ? 0.31f : 999.99f;
			// Orthographic views are expected to be 10 high, and a perspective one 2 · tan 30° ·
			// distance, about 1154.7 at 999.99.
			float height = orthographic ? 10f : Mathf.Tan(30 * Mathf.Deg2Rad) * distance * 2;
			Assert.True((plane.transform.position - new Vector3(1, 2, -10 + distance)).magnitude < 1e-3f);
			// Width is the height times 16/9, the 1920 by 1080 that Screen reports; both are
			// divided by 10 with y scale 0, about 205.3 by 115.5 at the far plane.
			Assert.True((plane.transform.localScale - new Vector3(height * 16 / 9, 0, height) / 10).magnitude < 1e-4f, plane.transform.localScale.ToString());
		}

		[Fact]
		public void MeshRendererSortingLayer_sets_the_renderer_on_awake()
		{
			GameObject go = Build("Sign", null, typeof(MeshRendererSortingLayer));
			go.GetComponent<MeshRendererSortingLayer>().sortingLayer = "Foreground";
			go.GetComponent<MeshRendererSortingLayer>().orderInLayer = 3;

			go.SetActive(true);

			// Activation alone is expected to copy both settings onto the MeshRenderer.
			Assert.Equal("Foreground", go.GetComponent<MeshRenderer>().sortingLayerName);
			Assert.Equal(3, go.GetComponent<MeshRenderer>().sortingOrder);
		}

		[Fact]
		public void ParticleAttraction_moves_near_particles_and_grows_them_within_bounds()
		{
			GameObject go = Build("Puke", null, typeof(ParticleSystem), typeof(ParticleAttraction));
			var attraction = go.GetComponent<ParticleAttraction>();
			attraction.Distance = 1.5f;
			attraction.Strength = 1;
			attraction.Growth = 0.3f;
			attraction.MinSize = 0.5f;
			attraction.MaxSize = 1.15f;
			var system = go.GetComponent<ParticleSystem>();
			// The particles at x 0, 1 and 2 lie within Distance 1.5 of their neighbours, while the
			// one at 10 has none.
			system.SetParticles(new[] { Particle(0, 0), Particle(1, 0), Particle(2, 0), Particle(10, 0) }, 4);
			go.SetActive(true);

			Engine.Step(0.1f);

			var particles = new ParticleSystem.Particle[4];
			system.GetParticles(particles);
			// The middle particle is pulled equally both ways and stays still, the ends move
			// 0.0333 toward it, and the lone particle keeps velocity 0.
			Assert.Equal(new[] { 0.0333f, 0f, -0.0333f, 0f }, particles.Select(p => (float)Math.Round(p.velocity.x, 4)));
			// The ends grow to 1.1, the middle one, with two neighbours, stops at MaxSize 1.15,
			// and the lone particle keeps its starting size 1.
			Assert.Equal(new[] { 1.1f, 1.15f, 1.1f, 1f }, particles.Select(p => (float)Math.Round(p.size, 4)));
		}

		[Fact]
		public void RainbowParticles_take_their_hue_from_their_neighbours()
		{
			GameObject go = Build("Rainbow", null, typeof(ParticleSystem), typeof(RainbowParticles));
			go.GetComponent<RainbowParticles>().Distance = 2;
			go.GetComponent<RainbowParticles>().ColorOffsett = 0.7f;
			var system = go.GetComponent<ParticleSystem>();
			system.SetParticles(new[] { Particle(0, 0, 1), Particle(1, 0, 1), Particle(1.5f, 0, 1) }, 3);
			go.SetActive(true);

			Output(() => Engine.Step(0.1f));

			var particles = new ParticleSystem.Particle[3];
			system.GetParticles(particles);
			// The numerators fit each particle's x minus its neighbours' x within Distance 2: (0 −
			// 1) + (0 − 1.5) = −2.5, (1 − 0) + (1 − 1.5) = 0.5 and 1.5 + 0.5 = 2; the last hue,
			// about 1.144, wraps to 0.144 by % 1.
			Assert.Equal(new[] { Color.HSVToRGB(-2.5f / 3 / 1.5f + 0.7f, 1, 1).ToString(), Color.HSVToRGB(0.5f / 3 / 1.5f + 0.7f, 1, 1).ToString(), Color.HSVToRGB((2f / 3 / 1.5f + 0.7f) % 1, 1, 1).ToString() }, particles.Select(p => p.startColor.ToString()));

			// All 501 particles sit at the origin, so every offset is zero and the expected hue is
			// the bare ColorOffsett 0.7.
			system.SetParticles(Enumerable.Repeat(Particle(0, 0), 501).ToArray(), 501);
			Output(() => Engine.Step(0.1f));
			system.GetParticles(particles);
			Assert.Equal(Color.HSVToRGB(0.7f, 1, 1).ToString(), particles[0].startColor.ToString());
		}

		private static ParticleSystem.Particle Particle(float x, float y, float velocityY = 0)
		{
			// Size starts at 1, the value the attraction and rainbow checks measure from.
			return new ParticleSystem.Particle { position = new Vector3(x, y, 0), velocity = new Vector3(0, velocityY, 0), size = 1 };
		}
	}
}
