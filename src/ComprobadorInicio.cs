using UnityEngine;

public class ComprobadorInicio : MonoBehaviour
{
    void Awake()
    {
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
