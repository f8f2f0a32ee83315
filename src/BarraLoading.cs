using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class BarraLoading : MonoBehaviour
{
    private AsyncOperation escenaAsincrona;
    public GameObject imagenFondoCarga;
    public Slider barraCarga;
    public Text textoInfo;
    public Button botonContinua;
    private AudioSource altavoz;
    public AudioClip sonidoCampana;
    public AudioClip sonidoGrito;
    public AudioClip sonidoClick;
    public bool isFakeLoadingBar;
    public float fakeIncrement;
    public float fackeTiming;

    // Start is called before the first frame update
    void Start()
    {
        altavoz = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CargarNivel01()
    {
        imagenFondoCarga.SetActive(true);
        barraCarga.gameObject.SetActive(true);
        textoInfo.gameObject.SetActive(true);
        textoInfo.text = "Cargando";
        if (!isFakeLoadingBar)
        {
            StartCoroutine(LoadLevelWhithRealProgress());
        }
        altavoz.clip = sonidoGrito;
        altavoz.Play();
    }

    private IEnumerator LoadLevelWhithRealProgress()
    {
        yield return new WaitForSeconds(1);
        escenaAsincrona = SceneManager.LoadSceneAsync(1);
        escenaAsincrona.allowSceneActivation = false;
        while (escenaAsincrona.isDone == false)
        {
            barraCarga.value = 1 - escenaAsincrona.progress;
            if (escenaAsincrona.progress >= 0.9f)
            {
                textoInfo.text = "Carga completa";
                botonContinua.gameObject.SetActive(true);
                bool pulsa = CrossPlatformInputManager.GetButtonDown("Continua");
                barraCarga.value = 0;
                if (pulsa)
                {
                    altavoz.clip = sonidoCampana;
                    altavoz.Play();
                    StartCoroutine(PasarEscena());
                }
            }
            yield return null;
        }
    }

    private IEnumerator PasarEscena()
    {
        yield return new WaitForSeconds(1.5f);
        escenaAsincrona.allowSceneActivation = true;
    }

    public void SonidoClick()
    {
        altavoz.clip = sonidoClick;
        altavoz.Play();
    }
}
