using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float speed;

    private Transform trans_hero;
    private float velocity; 

	// Use this for initialization
	void Start ()
    {
        trans_hero = GameObject.FindGameObjectWithTag("hero").transform;
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        // Follows the hero on the x axis only, and speed is the SmoothDamp smoothing time, so a
        // larger value means a slower camera.
        float pos_X = Mathf.SmoothDamp(transform.position.x, trans_hero.position.x, ref velocity, speed);
        transform.position = new Vector3(pos_X, transform.position.y, transform.position.z);
	}
}
