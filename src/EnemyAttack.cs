using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttack : MonoBehaviour
{
    private int indiceDamageCollider; //Damage Collider
    public bool ataca;
    public bool estaPegando;
    public bool descansoPegar;
    public bool impacto;
    public float tiempoDesdeImpacto;
    public float tiempoCombo;
    public int acierto;
    public int maxAciertoCombo;
    public float comboRate = 0.3f;
    public bool cierreAutomaticoDamage;
    private GameObject damageCollider;
    private Transform[] objetosHijos;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponentInChildren<Animator>();
        objetosHijos = GetComponentsInChildren<Transform>();
        for (int i = 0; i < objetosHijos.Length; i++)
        {
            if (objetosHijos[i].name == "DamageCollider")
            {
                indiceDamageCollider = i;
                damageCollider = objetosHijos[indiceDamageCollider].gameObject;
            }
        }
        if (damageCollider != null)
        {
            damageCollider.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (ataca && !descansoPegar && !estaPegando)
        {
            estaPegando = true;
            StartCoroutine("CloseAttack");
            impacto = false;
            if (tiempoDesdeImpacto > tiempoCombo)
            {
                acierto = 0;
                anim.SetInteger("Aciertos", acierto);
            }
            anim.SetBool("Attack", true);
        }
        tiempoDesdeImpacto += Time.deltaTime;
    }

    private IEnumerator CloseAttack()
    {
        yield return new WaitForSeconds(comboRate);
        ataca = false;
        estaPegando = false;
        anim.SetBool("Attack", false);
    }

    public void OpenDamageCollider()
    {
        if (damageCollider != null)
        {
            damageCollider.SetActive(true);
            if(cierreAutomaticoDamage)
            {
                StartCoroutine(CierraDamageColliderEnemy());
            }
        }
    }

    public void CloseDamageCollider()
    {
        if (damageCollider != null)
        {
            damageCollider.SetActive(false);
        }
    }

    public void OrejaEnemy(bool impacto)
    {
        Recuento(impacto);
    }

    public void Recuento(bool impacto)
    {
        if(impacto)
        {
            if(tiempoDesdeImpacto < tiempoCombo)
            {
                tiempoDesdeImpacto = 0;
                acierto++;
            }
            else
            {
                tiempoDesdeImpacto = 0;
                acierto = 0;
            }
            if(acierto >= maxAciertoCombo)
            {
                acierto = 0;
            }
        }

        anim.SetInteger("Aciertos", acierto);
    }

    //CORRUTINAS
    private IEnumerator CierraDamageColliderEnemy()
    {
        yield return new WaitForSeconds(0.18f);
        damageCollider.SetActive(false);
    }
}
