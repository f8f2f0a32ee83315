using UnityEngine;

public class PeticionCompra : MonoBehaviour
{
    public void PeticionCompraUno()
    {
        Purchaser.Instance.BuyPrimeraCompra();
    }

    public void PeticionCompraDos()
    {
        Purchaser.Instance.BuySegundaCompra();
    }

    public void PeticionCompraTres()
    {
        Purchaser.Instance.BuyTerceraCompra();
    }

    public void PeticionCompraCuatro()
    {
        Purchaser.Instance.BuyCuartaCompra();
    }
}
