using UnityEngine;

public class EnemyDoDamage : MonoBehaviour
{
    public int damage;
    private int acierto;
    public bool estaArmado;
    private int nivelActual;


    // Start is called before the first frame update
    void Start()
    {
        nivelActual = EstadoJuego.estadoJuego.nivel;
        damage = (int)(damage + (nivelActual * 0.4f + 1));
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            acierto = GetComponentInParent<EnemyAttack>().acierto;
            bool impacto = true;
            SendMessageUpwards("OrejaEnemy", impacto);
            HerirJugador(other);
        }
        else if (other.tag != "Player")
        {
            bool impacto = false;
            SendMessageUpwards("OrejaEnemy", impacto);
        }
    }

    private void HerirJugador(Collider other)
    {
        PlayerSalud playerSalud = other.GetComponentInParent<PlayerSalud>();
        if (estaArmado)
        {
            acierto = 4;
        }
        playerSalud.ApplyDamage(damage, acierto);
    }
}
