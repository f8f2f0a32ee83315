using UnityEngine;

public class CamaraSeguimiento : MonoBehaviour
{
    public float margenX;
    public float margenZ;
    public Transform target;
    public float speed;
    public Vector3 minimos;
    public Vector3 maximos;

    private void Awake()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private bool CompruebaLimiteX()
    {
        return Mathf.Abs(transform.position.x - target.position.x) > margenX;
    }

    private bool CompruebaLimiteZ()
    {
        return Mathf.Abs(transform.position.z - target.position.z) > margenZ;
    }

    private void FixedUpdate()
    {
        float miX = transform.position.x;
        float miZ = transform.position.z;

        if (CompruebaLimiteX())
        {
            miX = Mathf.Lerp(transform.position.x, target.position.x, Time.deltaTime * speed);
        }

        if (CompruebaLimiteZ())
        {
            miZ = Mathf.Lerp(transform.position.z, target.position.z, Time.deltaTime * speed);
        }

        miX = Mathf.Clamp(miX, minimos.x, maximos.x);
        miZ = Mathf.Clamp(miZ, minimos.z, maximos.z);
        transform.position = new Vector3(miX, transform.position.y, miZ);
    }
}
