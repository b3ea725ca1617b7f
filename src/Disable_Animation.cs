/*
 * Hands this object back to SmartPool rather than destroying it.
 */
using UnityEngine;

public class Disable_Animation : MonoBehaviour {
    void DisableObj()
    {
        SmartPool.Despawn(gameObject);
    }
    
}
