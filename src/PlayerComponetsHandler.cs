/*
 * Switches between the player and a per-level plane camera and pushes the active player, minimap
 * target and controller extension into the shared GamePlayManager. Plane cameras and start
 * positions are indexed by GameConstants.currentLevel, so both arrays need an entry for every
 * level. Transformation animations alternate through one static index shared by all instances.
 */
using UnityEngine;

public class PlayerComponetsHandler : MonoBehaviour 
{

	public Transform _playerCam;
	public Transform crntTransformation;
	public Transform newPlayer;
	public Transform _controls;
	public static int currentIndex = 0;
	public Transform _transformationControls;
	public GamePlayManager _GamePlayManager;
	public Animation _animation;
	public GameObject boostParticles;
	public Transform [] _planeCamera;
	public Transform[] _planeStartPosition;
	public MoveTowards _MoveTowards;

	public void EnablePlayerComponents(bool status)
	{
		//enablePlayerCamera
		_playerCam.gameObject.SetActive (status);
		//enableNewPlayer
		newPlayer.gameObject.SetActive (status);
		// These references are set even when status is false, so the manager still points at
		// newPlayer after it is hidden.
		_GamePlayManager._currentPlayer = newPlayer;
		_GamePlayManager.bl_MiniMaphandler.m_Target = _GamePlayManager._currentPlayer.gameObject;
		_GamePlayManager.playerControllerExtension = _GamePlayManager._currentPlayer.GetComponent<HeroControllerExtension>();
	}

	public void UpdatePlayerData()
	{
		_GamePlayManager._transformationToPlay = crntTransformation;
	}

	public void EnableControls(bool status)
	{
		_controls.gameObject.SetActive (status);
		// Transformation controls follow the level's stunt flag rather than status.
		_transformationControls.gameObject.SetActive (_GamePlayManager.levelHandler.levelModel.isStuntLevel);

	}

	public void CurrentTranformation(Transform newTransformation)
	{
		crntTransformation = newTransformation;
	}
	public void CurrentAnimation(Animation crntAnimation)
	{
		_animation = crntAnimation;
	}

	public void PlayAnimation()
	{
		// Index 0 plays start and becomes 1; index 1 plays revert and wraps back to 0.
		if (currentIndex == 0) {
			_animation.Play ("startTransformation");
		} else if (currentIndex == 1) {
			_animation.Play ("revertTransformation");
		}
		currentIndex++;
		if (currentIndex > 1)
		{
			currentIndex = 0;
		}
	}

	public void EnablePlaneCamera(bool status)
	{
		_planeCamera [GameConstants.currentLevel].gameObject.SetActive (status);
		// The player camera is always set opposite to the plane camera.
		_playerCam.gameObject.SetActive (!status);
		_MoveTowards.enabled = status;
		if (_MoveTowards._animator) 
		{
			_GamePlayManager.StopFlying ();
		}
	}

	public void SetPosition()
	{
		transform.position = _planeStartPosition [GameConstants.currentLevel].position;
	}
}
