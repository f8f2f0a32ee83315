/*
 * Plays one character's sound effects through a single shared AudioSource. Each public Sonido
 * method sets the pitch and the clip, then starts playback, so each call replaces the current
 * sound. Footsteps play at velocidadAcelerado and every other clip sets the pitch back to 1.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour
{

	public AudioSource altavoz;
	public float velocidadAcelerado = 1.3f;
	public AudioClip clipPasos;
	public AudioClip clipSalto;
	public AudioClip clipEsfuerzo;
	public AudioClip clipHerido;
	public AudioClip clipMuerte;
	public AudioClip clipMoneditas;

	private GameObject[] otros;
	private int soyEsteNumero;

	void Start ()
	{
	}

	/// <summary>
	/// Counts the objects tagged Enemigo whose name equals this object's name. The count is added
	/// to soyEsteNumero without resetting it first, so a second call adds onto the first result.
	/// </summary>
	int CualNumeroSoy()
	{	
		otros = GameObject.FindGameObjectsWithTag("Enemigo");
		for (int x = 0; x < otros.Length; x++)
		{
			if(otros[x].name == name)
			{
				soyEsteNumero ++;
			}
		}
		Debug.Log("Soy el " + name + "Estoy repetido estas veces " + soyEsteNumero);
		return soyEsteNumero;
	}


	public void SonidoCaminar()
	{
		altavoz.Stop();
		altavoz.pitch = velocidadAcelerado;
		altavoz.clip = clipPasos;
		altavoz.Play();
	}

	public void SonidoSalto()
	{
		altavoz.Stop();
		altavoz.pitch = 1;
		altavoz.clip = clipSalto;
		altavoz.Play();
	}

	public void SonidoEsfuerzo()
	{
		altavoz.pitch = 1;
		altavoz.clip = clipEsfuerzo;
		altavoz.Play();
	}

	public void SonidoHerido()
	{
		altavoz.pitch = 1;
		altavoz.clip = clipHerido;
		altavoz.Play();
	}

	public void SonidoMuerte()
	{
		altavoz.pitch = 1;
		altavoz.clip = clipMuerte;
		altavoz.Play();
	}

	public void SonidoPremio()
	{
		altavoz.pitch = 1;
		altavoz.clip = clipMoneditas;
		altavoz.Play();
	}

	public void PararSonido()
	{
		if(altavoz.isPlaying)
		{
			altavoz.Stop();
		}
	}
}
