/*
 * Moves a pooled projectile each frame along the direction given to setIndexBullet and casts a
 * short ray ahead on the "monster" layer to damage what it meets. The same monster is not damaged
 * twice in a row by one bullet. Unless it is flagged to pierce, the bullet returns to SmartPool on
 * its first ray hit, and it also returns when it leaves view.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
	public bool isDestroy;
	public bool isNone;
	public bool isSuper;
	public float speed;
	public float distance = 0.2f;
	public GameObject eff_bullet;
	public Transform trans_eff;
	
	private int damage;
	private SpriteRenderer spRender;
	private Monster cur_target;
	private Vector2 direction;

	// Use this for initialization
	void Start ()
	{

    }

	/// <summary>
	/// Runs on each enable, so a reused bullet starts with no remembered target.
	/// </summary>
	void OnEnable ()
	{
		if( !isNone ) {
			spRender = GetComponent<SpriteRenderer>();
		}
		if( isSuper ) {
			damage = 10000;
		}
		cur_target = null;
	}

	public void setIndexBullet(int n_damage, Vector2 hero_direction)
	{
		direction = hero_direction;
		damage = n_damage;
		Vector3 localScale = transform.localScale;
		// Any direction other than exactly Vector2.left gives a scale x of 1.
		localScale.x = ( direction==Vector2.left) ? -1 : 1;
		transform.localScale = localScale;
	}

	void OnBecameInvisible()
	{
		SmartPool.Despawn( gameObject);
	}

	void destroyBullet()
	{
		SmartPool.Despawn( gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
		transform.Translate(direction * speed * Time.deltaTime);
		RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, distance, LayerMask.GetMask("monster"));
		if ( hit ) {
			Monster monster = hit.transform.GetComponent<Monster>();
			if( monster!=null) {
				// Stops a piercing bullet that overlaps one monster across several frames from
				// damaging it every frame.
				if( cur_target != monster) {
					cur_target = monster;
					// The knockback keeps the flight's horizontal sign and adds a random lift from
					// 1 to 1.4.
					Vector2 force = new Vector2(direction.x, Random.Range (1f, 1.4f));
					hit.collider.gameObject.GetComponent<Monster>().TakeDamage(damage, hit.point, force, eff_bullet);
				}
			}
			// Other bullets return to the pool on any ray hit, even one with no Monster component.
			if( !isSuper && !isDestroy ) {
				SmartPool.Despawn( gameObject);
			}
		}
	}

}
