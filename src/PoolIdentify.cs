/*
 * Holds a reference to a Pool on a GameObject and has no behaviour of its own.
 */
using UnityEngine;

public class PoolIdentify : MonoBehaviour
{
    public Pool pool;
}
