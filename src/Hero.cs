/*
 * Controls the player character. Punch input relayed from Hero_UI turns the hero, nudges it toward
 * the punch and plays an attack animation. Public methods such as Attack, Thrown and AttackAgain
 * can also be reached by name through BrigdeHero.CallParent. Attack casts rays on the "monster"
 * layer to deal damage, and Thrown spawns projectiles loaded from Resources. isAttack gates input:
 * Punch clears it, and AttackAgain sets it again and spends one weapon use. A miss starts a
 * one-second delayAttack lockout. Each frame the Hero_UI punch indicators show whether a monster
 * is within attackRange on either side. Reaching zero health plays the death animation and then
 * opens the game-over popup.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class Hero : MonoBehaviour
{
    public static Hero ins;
    public int health = 100;
    public GameObject hero;
    public Transform raycastOrigin;
    public float attackRange;
    public int attackDamage;
    public GameObject eff_wp;
    public GameObject eff_shield;
    public GameObject eff_health;
    public GameObject eff_thunder;
    public Transform trans_wp;
    public Transform trans_thrown;

    private int curentHealth;
    private bool isDeath;
    private bool facingRight = false;
    private bool isAttack;
    private float delayAttack;
    private Vector3 target;
    private string[] anim_fight;
    private Animator animator;
    private SkeletonAnimator spineAnimator;
    private Transform trans_model;
    private int maxAttackDamage;
    private int i_weapon;
    private string nameSkin;
    private int totalMiss;
    private bool isShield;
    private bool isPerfect;
    private string[] name_anim_perfect;
    private int i_perfect;

    void Start()
    {
        // ins exists for other scripts only after this object's Start has run.
        ins = this;
        Initialize();
    }

    void Update()
    {
        // Pressing T applies the health buff directly.
        if (Input.GetKeyDown(KeyCode.T))
        {
            buffHealth();
        }
        // Counts down the one-second miss lockout; Punch is refused while it is above zero.
        if( delayAttack > 0) {
            delayAttack -= Time.deltaTime;
        }
        // Vector3.zero means no nudge is pending. MoveTowards at 3 units per second lands exactly
        // on target, which ends the move.
        if (target != Vector3.zero)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 3f);
            if (transform.position == target)
            {
                target = Vector3.zero;
            }
        }
        // While ready, each side's indicator is set to state 0 when a monster lies within
        // attackRange on that side. During an attack, both are set to state 1 once the lockout has
        // expired.
        if (isAttack)
        {
            RaycastHit2D hitRight = Physics2D.Raycast(raycastOrigin.position, Vector2.right, attackRange, LayerMask.GetMask("monster"));
            RaycastHit2D hitLeft = Physics2D.Raycast(raycastOrigin.position, Vector2.left, attackRange, LayerMask.GetMask("monster"));
            if ( hitRight) {
                Hero_UI.ins.checkBarPunch(1, 0);

            }
            if ( hitLeft) {
                Hero_UI.ins.checkBarPunch(-1, 0);
            }
        } else {
            if (delayAttack <= 0)
            {
                Hero_UI.ins.checkBarPunch(1, 1);
                Hero_UI.ins.checkBarPunch(-1, 1);
            }
        }
    }

    void Initialize()
    {
        // maxAttackDamage keeps the base damage so noneWeapon and useWeapon can rebuild
        // attackDamage from it.
        isAttack = true;
        facingRight = true;
        isDeath = false;
        maxAttackDamage = attackDamage;
        i_weapon = 0;
        nameSkin = "default";
        curentHealth = health;
        target = Vector3.zero;
        // i_perfect indexes these names and also picks the "perfect_" projectile in skillPerfect,
        // so the array order must match those resources.
        name_anim_perfect = new string[] { "perfect_atk", "perfect_atk2", "perfect_atk3", "perfect_atk4" };
        spineAnimator = hero.GetComponent<SkeletonAnimator>();
        animator = hero.GetComponent<Animator>();
        trans_model = hero.transform;
    }

    public void Punch(int i)
    {
        if( isDeath)
        {
            return;
        }
        // Accepted only after AttackAgain or changeSkinHero has released the previous attack and
        // no miss lockout is running.
        if ( !isAttack || delayAttack > 0 )
        {
            return;
        }
        isAttack = false;
        // i is the side: 1 turns right, -1 turns left, and the hero steps 0.1 units that way.
        if (i == 1)
        {
            if (!facingRight)
                flip();
        }
        else if( i== -1)
        {
            if ( facingRight)
                flip();
        }
        target = new Vector3((i * 0.1f) + transform.position.x, transform.position.y, transform.position.z);
        // When Hero_UI holds four perfect marks and no weapon skin is worn, the punch becomes a
        // random perfect animation and the marks are cleared. isPerfect then doubles damage in
        // Attack.
        if (Hero_UI.ins.checkSkillPerfect() && nameSkin == "default") {
            isPerfect = true;
            Hero_UI.ins.resetPerfect();
            i_perfect = Random.Range(0, name_anim_perfect.Length);
            animator.Play(name_anim_perfect[i_perfect]);
        } else {
            // Restarts the skin's attack state at layer 0, time 0, so quick punches replay it from
            // the beginning.
            animator.Play (Data.nameAnimHeroAtk (nameSkin), 0, 0);
        }
    }

    public void noneWeapon()
    {
        if( isDeath)
        {
            return;
        }
        nameSkin = "default";
        attackDamage = maxAttackDamage;
        changeSkinHero();
    }

    public void useWeapon(int i, int damage_weapon)
    {
        if( isDeath)
        {
            return;
        }
        i_weapon = i;
        // The bonus is added to the base, not the current value, so switching weapons does not
        // stack: base 10 with a weapon worth 5 gives 15.
        attackDamage = maxAttackDamage + damage_weapon;
        // i_weapon also names the "weapon_" resource used in Thrown; Hero_UI passes its weapon
        // type plus one.
        nameSkin = Data.nameSkinHero(i_weapon);
        changeSkinHero();
    }

    public void buffHealth()
    {
        if( isDeath)
        {
            return;
        }
        // No cap is applied: 95 of 100 becomes 105, and the bar receives a ratio of 1.05.
        curentHealth += 10;
        eff_health.SetActive(true);
        Hero_UI.ins.barHealth((float)curentHealth/ health);
    }

    public void buffTime()
    {
        // Slows every object tagged "monster" at that moment; each must carry a Monster component.
        GameObject[] arrMonster = GameObject.FindGameObjectsWithTag("monster");
        foreach (GameObject monster in arrMonster)
        {
            monster.GetComponent<Monster>().Slow();
        }
    }

    public void buffThunder()
    {
        if( isDeath)
        {
            return;
        }
        Vector2 direction = (facingRight) ? Vector2.right : Vector2.left;
        // Reaches 10 units in the facing direction, well past attackRange, and strikes every
        // monster on the line.
        RaycastHit2D[] hit = Physics2D.RaycastAll(raycastOrigin.position, direction, 10f, LayerMask.GetMask("monster"));
        if( hit.Length > 0) {
            for (int i = 0; i < hit.Length; i++)
            {
                StartCoroutine(_effThunder(hit[i].collider, direction));
            }
        } else {
            // With nothing hit, two bolts land 2.5 and 5 units from the world origin on the facing
            // side, not measured from the hero.
            for (int i = 0; i < 2; i++)
            {
                SmartPool.Spawn(eff_thunder, new Vector2(2.5f * (i + 1) * ((facingRight) ? 1 : -1), -0.65f), Quaternion.identity);
            }
        }
    }

    public void buffShield()
    {
        if( isDeath)
        {
            return;
        }
        StartCoroutine(_buffShield());
    }

    private IEnumerator _effThunder(Collider2D col, Vector2 direction)
    {
        // Damage is read when the delay ends, so a weapon change within 0.1 s alters it. A bolt
        // spawns at the monster's x at height -0.65.
        yield return new WaitForSeconds(0.1f);
        Vector2 force = new Vector2(direction.x, Random.Range(1f, 1.4f));
        col.gameObject.GetComponent<Monster>().TakeDamage(attackDamage, col.transform.position, force, eff_wp);
        SmartPool.Spawn(eff_thunder, new Vector2(col.transform.position.x, -0.65f), Quaternion.identity);
    }
    private IEnumerator _buffShield()
    {
        // isShield blocks all damage for 4 s. Overlapping uses are not tracked separately, so the
        // first coroutine to finish turns the shield off.
        isShield = true;
        eff_shield.SetActive(true);
        yield return new WaitForSeconds(4f);
        eff_shield.SetActive(false);
        isShield = false;
    }

    void changeSkinHero()
    {
        if( isDeath)
        {
            return;
        }
        // A skin change also releases the attack lock, clears isPerfect and plays the new skin's
        // idle state.
        isAttack = true;
        isPerfect = false;
        spineAnimator.skeleton.SetSkin(nameSkin);
        animator.Play( Data.nameAnimIdle(nameSkin));
    }

    public void TakeDamage(int damage, Vector2 direction, GameObject effTakeDamage)
    {
        if (isDeath || isShield)
        {
            return;
        }
        // The hero steps 0.1 units along the sign of the hit's x; zero counts as left.
        int lui = (direction.x > 0) ? 1 : -1;
        target = new Vector3((lui * 0.1f) + transform.position.x, transform.position.y, transform.position.z);
        if ( effTakeDamage)
        {
            Vector2 offset = Random.insideUnitCircle * 0.25f;
            Vector3 effPosition = this.raycastOrigin.position + new Vector3(offset.x, offset.y, 0f);
            SmartPool.Spawn(effTakeDamage, effPosition, Quaternion.identity);
        }
        // Clamping damage makes health stop at exactly 0, the value checked below: 8 health taking
        // 20 ends at 0.
        if (curentHealth < damage)
        {
            damage = curentHealth;
        }
        curentHealth -= damage;

        Hero_UI.ins.barHealth( (float)curentHealth / health);

        // _Death sets isDeath before its first wait, so later hits return at the top and death
        // starts only once.
        if ( curentHealth == 0)
        {
            Death();
        }
    }

    public void AttackAgain()
    {
        isAttack = true;
        isPerfect = false; 
        // Each released attack spends one use of the equipped weapon in Hero_UI.
        Hero_UI.ins.numAttackWeapon();
    }

    public void Attack()
    {
        Vector2 direction = (facingRight) ? Vector2.right : Vector2.left;
        RaycastHit2D[] hit = Physics2D.RaycastAll(raycastOrigin.position, direction, attackRange, LayerMask.GetMask("monster"));
        if (hit.Length > 0)
        {
            Vector2 force = new Vector2(direction.x, Random.Range(1f, 1.4f));
            for (int i = 0; i < hit.Length; i++) {
                // The sound plays once for each monster hit.
                if (nameSkin == "default") GM_Sound.ins.heroPunch();
                else GM_Sound.ins.heroChem();
                if (isPerfect) hit[i].collider.gameObject.GetComponent<Monster>().TakeDamage(attackDamage * 2, hit[i].point, force, eff_wp);
                else hit[i].collider.gameObject.GetComponent<Monster>().TakeDamage(attackDamage, hit[i].point, force, eff_wp);
            }

			// RaycastAll results are sorted by distance, so hit[0] is the nearest. If it lies
			// beyond attackRange minus 0.3, measured horizontally from the hero's position, the
			// hit counts as perfect; a range of 1 needs more than 0.7.
			if( Mathf.Abs( hit[0].point.x - transform.position.x) > (attackRange - 0.3f)) {
				Perfect( );
			}
        }
        else
        {
            // A miss locks punching for one second, adds to totalMiss, marks the swung side with
            // state 2 and resets the other side to 1.
            delayAttack = 1f;
            totalMiss++;
            Hero_UI.ins.checkBarPunch((int)direction.x, 2);
            Hero_UI.ins.checkBarPunch((int)-direction.x, 1);
        }
    }

    public void Thrown()
    {
        Vector2 direction = (facingRight) ? Vector2.right : Vector2.left;
        // Loads "weapon_" plus i_weapon from Resources on each throw; the prefab must carry a
        // Bullet.
        GameObject bulletClone = SmartPool.Spawn((GameObject)Resources.Load("weapon_" + i_weapon, typeof(GameObject)), trans_thrown.position, Quaternion.identity);
        bulletClone.GetComponent<Bullet>().setIndexBullet(attackDamage, direction);
    }

    public void skillPerfect()
    {
		Vector2 direction = ( facingRight ) ? Vector2.right : Vector2.left;
		GM_Sound.ins.PlaySound ("effect", 2);
        // Fires the projectile matching the perfect animation chosen in Punch, at double damage.
        GameObject bulletClone = SmartPool.Spawn((GameObject)Resources.Load("perfect_" + i_perfect, typeof(GameObject)), trans_thrown.position, Quaternion.identity);
        bulletClone.GetComponent<Bullet>().setIndexBullet(attackDamage * 2, direction);
    }

    public void Perfect()
    {
        Hero_UI.ins.Perfect();
    }

    public int _getMiss()
    {
        return totalMiss;
    }

    public float _getHealth()
    {
        // Ratio of current to starting health, above 1 if buffs raised it past full.
        return (float)curentHealth / health;
    }

    void flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = trans_model.localScale;
        // Only the model's scale is mirrored; the root transform keeps its orientation.
        theScale.x *= -1;
        trans_model.localScale = theScale;
    }

    void Death()
    {
        StartCoroutine(_Death());
    }

    private IEnumerator _Death()
    {
        // Every method guarded by isDeath stops at once, through the 2-second death animation and
        // the game-over popup that follows.
        isDeath = true;
        animator.Play("die");
        yield return new WaitForSeconds(2f);
        PopupGame.ins.GameOver();
    }

    void soundHeroPunch()
    {
        GM_Sound.ins.heroPunch();
    }

    void soundHeroSkill()
    {

    }
}
