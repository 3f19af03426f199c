/*
 * Drives a giant chicken chase. Start waits for the camera, player and input controller, records
 * the start position and subscribes to respawns; Init then waits for active input and listens for
 * a left or right input. The first such input with the player left of x 0 starts the attack, which
 * waits until the player reaches x -150, starts the legs running and walks the chicken right until
 * it passes x 26.3. A respawn stops every coroutine, rebinds the animators, restores the position
 * and reruns Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SollaVik;
using Egg.CameraSystem;
using Egg.Characters.Player;
using Egg.Messages;
using Egg.World;
using Egg.Game;
using Egg.Managers;
using Egg.Utils;
using Egg.Player;

public class MegaChickenBossChase : MonoBehaviour
{
	private CameraController cameraController;
	protected static CTriggerPlayerDeath _msgPlayerDeath = new CTriggerPlayerDeath();
	private NCameraMoved cameraMoved = new NCameraMoved();
	private bool _isWalking;
	private Vector3 _startPosition;
	public Animator _chickenHeadAnimator;
	public Animator _chickenLegLeftAnimator;
	public Animator _chickenLegRightAnimator;
	public float megaChickenWalkSpeed = 10;

	IEnumerator Start()
	{
		while (CameraController.Instance == null)
		{
			yield return null;
		}

		while (PlayerController.instance == null)
		{
			yield return null;
		}

		while (!PlayerInputController.HasInstance)
		{
			yield return null;
		}

		// Subscribed here, not in Init, so the respawn path, which reruns only Init, does not add
		// it again.
		Messenger.AddListener<CRestoreStartPositions>(Respawn);
		_startPosition = gameObject.transform.position;
		cameraController = CameraController.Instance;
		StartCoroutine(Init());
	}

	IEnumerator Init()
	{
		while (!PlayerInputController.instance.isAcceptingInput)
		{
			yield return null;
		}

		while (!PlayerInputController.instance.isActiveAndEnabled)
		{
			yield return null;
		}

		// Both input types route to firstClick through overloads.
		Messenger.AddListener<CTriggerRightInput>(OnFirstClick);
		Messenger.AddListener<CTriggerLeftInput>(OnFirstClick);

		_chickenHeadAnimator.SetTrigger("Entrance_start");
	}

	void OnFirstClick(CTriggerRightInput msg)
	{
		firstClick();
	}

	void OnFirstClick(CTriggerLeftInput msg)
	{
		firstClick();
	}

	void firstClick()
	{
		// Inputs while the player is at or right of x 0 are ignored and the listeners stay
		// registered.
		if (PlayerController.instance.transform.position.x < 0)
		{
			Messenger.RemoveListener<CTriggerRightInput>(OnFirstClick);
			Messenger.RemoveListener<CTriggerLeftInput>(OnFirstClick);
			_isWalking = true;

			StartCoroutine(megaChickenAttack());
		}
	}

	IEnumerator megaChickenAttack()
	{
		while (PlayerController.instance.transform.position.x < -150)
		{
			yield return null;
		}

		_chickenHeadAnimator.SetTrigger("Entrance_end");
		_chickenLegRightAnimator.SetTrigger("Run");
		// The left leg starts 0.45 s after the right, offsetting the stride.
		yield return new WaitForSeconds(0.45f);
		_chickenLegLeftAnimator.SetTrigger("Run");

		while (_isWalking)
		{
			// Speed is in units per second; at 10 and a 0.02 s frame the chicken moves 0.2 units.
			gameObject.transform.Translate(Vector3.right * Time.deltaTime * megaChickenWalkSpeed);

			if (gameObject.transform.position.x > 26.3)
			{
				_isWalking = false;
				megaChickenStop();	
			}

			yield return null;
		}

	}


	void megaChickenStop()
	{
		_chickenLegLeftAnimator.SetTrigger("Idle");
		_chickenLegRightAnimator.SetTrigger("Idle");
	}

	void Respawn(CRestoreStartPositions msg)
	{
		_isWalking = false;
		this.StopAllCoroutines();
		// Rebind resets each animator to its default state before Init triggers the entrance
		// again.
		_chickenHeadAnimator.Rebind();
		_chickenLegLeftAnimator.Rebind();
		_chickenLegRightAnimator.Rebind();
		gameObject.transform.position = _startPosition;
		this.StartCoroutine(Init());
	}

	public void collisionDetect()
	{

		_chickenHeadAnimator.SetTrigger("Attack");


	}
}
