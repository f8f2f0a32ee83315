using UnityEngine;

public class Armeria : MonoBehaviour
{
    public GameObject Tienda;
    public GameObject panelComprasIAP;


    void Awake()

    {
        Tienda = GameObject.Find("CanvasTienda");
    }

    void Start()
    {
        Tienda.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Tienda.SetActive(true);
        }
    }

    public void AbrirComprasIAP()
    {
        panelComprasIAP.SetActive(true);
    }

    public void CerrarComprasIAP()
    {
        panelComprasIAP.SetActive(false);
    }

    public void SalirTienda()
    {
        Tienda.SetActive(false);
    }
}
