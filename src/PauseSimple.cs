/*
 * Freezes game time while this object is active and restores normal speed once it is deactivated,
 * for example through Apagar.
 */
using UnityEngine;
using UnityEngine.EventSystems; 
public class PauseSimple : MonoBehaviour {

	public void OnEnable(){
		Time.timeScale = 0f;
	}
	public void OnDisable(){
		Time.timeScale = 1f;
	}
	public void Apagar(){
		gameObject.SetActive(false);
	}
}
