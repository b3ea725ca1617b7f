/*
 * Returns the object to SmartPool lifeTime seconds after each enable, calling Destruction by name
 * through Invoke.
 */
using UnityEngine;


public class ParticleDestruct : MonoBehaviour
{
    [SerializeField]
    private float lifeTime;

    void OnEnable()
    {
        Invoke("Destruction", lifeTime);
    }

    void Destruction()
    {
        SmartPool.Despawn(this.gameObject);
    }
}
