using UnityEngine;

public class CambiaPaneles : MonoBehaviour
{
    public RectTransform[] panel;
    public RectTransform[] luces;
    private int panelActual;

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < panel.Length; i++)
        {
            if (i == 0)
            {
                panel[i].gameObject.SetActive(true);
                luces[i].gameObject.SetActive(true);
                panelActual = 0;
            }
            else
            {
                panel[i].gameObject.SetActive(false);
                luces[i].gameObject.SetActive(false);
            }
        }
    }

    public void SubePanel()
    {
        if (panelActual < panel.Length - 1)
        {
            panel[panelActual].gameObject.SetActive(false);
            luces[panelActual].gameObject.SetActive(false);
            panelActual += 1;
            panel[panelActual].gameObject.SetActive(true);
            luces[panelActual].gameObject.SetActive(true);
        }
    }

    public void BajaPanel()
    {
        if (panelActual > 0)
        {
            panel[panelActual].gameObject.SetActive(false);
            luces[panelActual].gameObject.SetActive(false);
            panelActual -= 1;
            panel[panelActual].gameObject.SetActive(true);
            luces[panelActual].gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
