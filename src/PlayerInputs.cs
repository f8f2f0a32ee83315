/*
 * Polls cross-platform axes and buttons once per physics step into public fields that
 * PlayerMovement reads. A jump press, polled every frame so none is missed, is kept in saltoValue
 * until PlayerMovement's next physics step clears it, and PlayerSalud zeroes the axes and disables
 * polling while the player is stunned.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerInputs : MonoBehaviour {

	public float horizontal;
	public float vertical;
	public bool fire1;
	public bool saltoValue;
	
	void FixedUpdate () {
		horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
		vertical = CrossPlatformInputManager.GetAxis("Vertical");
		fire1 = CrossPlatformInputManager.GetButton("Golpe");

	}

	void Update () {
		if (Time.timeScale > 0 && CrossPlatformInputManager.GetButtonDown("Salta")) {
			saltoValue = true;
		}
	}

}
