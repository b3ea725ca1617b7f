/*
 * Each time the object is enabled, waits time seconds and then returns it to SmartPool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Disable_Particle : MonoBehaviour {
    public float time;
    private void OnEnable()
    {
        StartCoroutine(_Disable());
    }
    IEnumerator _Disable()
    {
        yield return new WaitForSeconds(time);
        SmartPool.Despawn(this.gameObject);
    }
}
