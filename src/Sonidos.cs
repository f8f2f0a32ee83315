/*
 * Plays a click clip through this object's own AudioSource.
 */
using UnityEngine;

public class Sonidos : MonoBehaviour
{

	private AudioSource altavoz;
	public AudioClip sonidoClick;

	void Start ()
	{
		altavoz = GetComponent<AudioSource>();
	}

	public void SonidoClick()
	{
		altavoz.clip = sonidoClick;
		altavoz.Play();
	}
}
