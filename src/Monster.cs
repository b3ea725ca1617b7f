/*
 * Controls one pooled enemy. Each frame it turns toward the hero and runs along x until within
 * attackRange, then plays attacks on a fixed interval, while a separate target position drives
 * short knockback slides. TakeDamage lowers health, can send it into a FLASH dash past the hero,
 * and at zero calls Death. Death picks one of two styles, tells GM_Map, and despawns through
 * SmartPool after 2 s. OnEnable resets per-life state for reuse, and PopupGame's gameover event
 * freezes the monster in IDLE.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour
{
    public int modeIndex;

    public GameObject monster;

    public bool isFlash;

    public bool isWeapon;

    public int health;

    public GameObject bar_health;

    public float speed;

    public float flashSpeed;

    public float attackSpeed;

    public float attackRange;

    public int attackDamage;

    public Transform raycastOrigin;

    public GameObject effAtk;

    public State state;

    private Action gameover;

    private Vector3 direction;

    private Rigidbody2D rigidBody2D;

    private bool isDeath;

    private bool facingRight;

    private bool isHit;

    private GameObject hero;

    private int curentHealth;

    private Text txt_health;

    private float lastTimeAttack;

    private Animator animator;

    private Transform trans_model;

    private Vector3 target;

    private float maxSpeed;

    private int numFlash;

    private int iFlash;

    private bool isBack;

    private string[] anim_hit;

    private string[] anim_atk;

    private string[] anim_die;

    private void Awake()
    {
        // Keeps the prefab speed and restores it on each enable, because Death's StopAllCoroutines
        // can end _slow before it multiplies speed back.
        maxSpeed = speed;
        hero = GameObject.FindGameObjectWithTag("hero");
        animator = monster.GetComponentInChildren<Animator>();
        trans_model = monster.transform;
        rigidBody2D = GetComponent<Rigidbody2D>();
        txt_health = bar_health.transform.GetChild(0).GetComponentInChildren<Text>();
        gameover = GameOver;
    }

    private void OnEnable()
    {
        // Subscribed on every enable. OnDisable or GameOver removes it again.
        PopupGame.ins.gameover += gameover;
        isDeath = false;
        isHit = false;
        // Integer Range excludes its maximum, so mode 1 uses 3, 4 or 5 hits between flashes.
        numFlash = UnityEngine.Random.Range(3, 6);
        iFlash = 0;
        curentHealth = health;
        target = Vector3.zero;
        // Undoes the Dynamic body that one death style sets.
        rigidBody2D.bodyType = RigidbodyType2D.Kinematic;
        animator.speed = 1f;
        speed = maxSpeed;
        if (curentHealth > 1)
        {
            txt_health.text = curentHealth.ToString();
            bar_health.SetActive(true);
        }

        changeStateRun();
    }

    private void OnDisable()
    {
        PopupGame.ins.gameover -= gameover;
    }

    private void Start()
    {
        lastTimeAttack = 0f;
        facingRight = true;
        isBack = false;
        anim_atk = new[]
        {
            "atk1",
            "atk2",
            "atk3"
        };
        anim_hit = new[]
        {
            "hit1",
            "hit2"
        };
        anim_die = new[]
        {
            "die",
            "die2"
        };
    }

    private void Update()
    {
        // Vector3.zero means no knockback target, so a target at the origin is never chased. The
        // slide runs at 3 units/s while alive, and after death only while isBack is set.
        if (((target != Vector3.zero) && !isDeath) ||
            ((target != Vector3.zero) && isBack && isDeath))
        {
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 3f);
            if (transform.position == target)
            {
                target = Vector3.zero;
            }
        }

        if (isDeath || state == State.IDLE)
        {
            return;
        }

        if (state != State.FLASH)
        {
            // During FLASH the model keeps its facing while it dashes past the hero.
            if ((hero.transform.position.x > transform.position.x && !facingRight) ||
                (hero.transform.position.x < transform.position.x && facingRight))
            {
                flip();
            }
        }

        if (isHit)
        {
            return;
        }

        if (state == State.RUN)
        {
            direction = hero.transform.position.x > transform.position.x ? Vector3.right : Vector3.left;
            transform.Translate(direction * speed * Time.deltaTime);
            // Movement is along x only; with attackRange 1, FIGHT starts once the hero is within 1
            // unit horizontally.
            if (Mathf.Abs(hero.transform.position.x - transform.position.x) <= attackRange)
            {
                state = State.FIGHT;
                animator.Play("stand");
            }
        }

        if (state == State.FLASH)
        {
            // direction stays as changeFlash fixed it, so the dash carries on past the hero until
            // it is more than 1.5 × attackRange away, e.g. 3 units for a range of 2.
            transform.Translate(direction * flashSpeed * Time.deltaTime);
            if (Mathf.Abs(hero.transform.position.x - transform.position.x) > 1.5f * attackRange)
            {
                state = State.RUN;
            }
        }

        // attackSpeed is the minimum number of seconds between attack animations, and weapon
        // monsters always use atk1.
        if (state == State.FIGHT && Time.time - lastTimeAttack >= attackSpeed)
        {
            var name = anim_atk[UnityEngine.Random.Range(0, anim_atk.Length)];
            if (isWeapon)
            {
                name = "atk1";
            }

            animator.Play(name);
            lastTimeAttack = Time.time;
        }
    }

    public void Attack()
    {
        if (isWeapon)
            GM_Sound.ins.bossChem();
        else
            GM_Sound.ins.heroChem();
        // Casts along the last run or flash direction for attackRange on the hero layer, and a
        // miss returns the monster to RUN.
        var hit2D = Physics2D.Raycast(raycastOrigin.position, direction, attackRange, LayerMask.GetMask("hero"));
        if (hit2D)
        {
            hero.GetComponent<Hero>().TakeDamage(attackDamage, direction, effAtk);
        }
        else
        {
            changeStateRun();
        }
    }

    public void Slow()
    {
        StartCoroutine(_slow());
    }

    private IEnumerator _slow()
    {
        // Calls stack: two overlapping calls leave speed at a sixteenth until the first one ends.
        speed /= 4f;
        animator.speed /= 4f;
        yield return new WaitForSeconds(5f);
        speed *= 4f;
        animator.speed *= 4f;
    }

    public void TakeDamage(int damageTaken, Vector2 position, Vector2 direction, GameObject effTakeDamage)
    {
        if (isDeath)
        {
            return;
        }

        var sign = direction.x > 0f ? 1 : -1;
        // Nudges the monster 0.15 units along the sign of the hit's x, and Update slides it there.
        target = new Vector3(sign * 0.15f + transform.position.x, transform.position.y, transform.position.z);
        if (effTakeDamage)
        {
            SmartPool.Spawn(effTakeDamage, raycastOrigin.position, Quaternion.identity);
        }

        // Clamping keeps health at exactly 0 on a kill, e.g. 2 health hit for 5 ends at 0, which
        // the death check below relies on.
        if (damageTaken > curentHealth)
        {
            damageTaken = curentHealth;
        }

        curentHealth -= damageTaken;
        txt_health.text = curentHealth.ToString();
        // Taken together, these mode-0 branches flash whenever remaining health is below 3, e.g. a
        // 5-health monster hit down to 2.
        if (modeIndex == 0 && isFlash)
        {
            if (health < 3 && curentHealth == 1)
            {
                changeFlash();
            }
            else if (curentHealth < 3)
            {
                changeFlash();
            }
        }
        else if (modeIndex == 1)
        {
            // Mode 1 flashes on every numFlash-th hit, e.g. hits 4 and 8 when numFlash is 4.
            iFlash++;
            if (iFlash == numFlash)
            {
                iFlash = 0;
                changeFlash();
            }
        }

        // A new hit reaction does not start while one is running, and none starts during FIGHT.
        if (!isHit && state != State.FIGHT)
        {
            StartCoroutine(_isHit());
        }

        if (curentHealth == 0)
        {
            Death(direction, position);
        }
    }

    public void changeFlash()
    {
        direction = hero.transform.position.x > transform.position.x ? Vector3.right : Vector3.left;
        state = State.FLASH;
        animator.Play("move");
    }

    private IEnumerator _isHit()
    {
        // Keeps isHit set for 1 s, which stops Update from moving or attacking: 0.5 s of hit
        // animation, then 0.5 s of stand.
        isHit = true;
        animator.Play(anim_hit[UnityEngine.Random.Range(0, anim_hit.Length)]);
        yield return new WaitForSeconds(0.5f);
        animator.Play("stand");
        yield return new WaitForSeconds(0.5f);
        if (state == State.RUN)
        {
            animator.Play("move");
        }

        isHit = false;
    }

    private void changeStateRun()
    {
        state = State.RUN;
        animator.Play("move");
    }

    private void Death(Vector2 direction, Vector2 position)
    {
        // Ends _isHit and _slow, and OnEnable later resets the flags and speed those would have
        // restored.
        StopAllCoroutines();
        GM_Sound.ins.bossDeath();
        isDeath = true;
        // isBack lets Update keep sliding to the death knockback target even though isDeath is
        // set.
        isBack = true;
        bar_health.SetActive(false);
        var knockback = UnityEngine.Random.Range(1.8f, 3.5f);
        // Range(0, 10) gives 0 to 9, so results 6 to 9 (four in ten) slide the monster 1.8 to 3.5
        // units with a random die animation; otherwise the body turns Dynamic and is pushed by an
        // impulse.
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            var sign = direction.x > 0f ? 1 : -1;
            animator.Play(anim_die[UnityEngine.Random.Range(0, anim_die.Length)]);
            target = new Vector3(sign * knockback + transform.position.x, transform.position.y, transform.position.z);
        }
        else
        {
            target = Vector3.zero;
            animator.Play("die3");
            rigidBody2D.bodyType = RigidbodyType2D.Dynamic;
            rigidBody2D.AddForceAtPosition(direction * knockback, position, ForceMode2D.Impulse);
        }

        GM_Map.ins.MonsterDead();
        Invoke("DestroyMonster", 2f);
    }

    private void flip()
    {
        facingRight = !facingRight;
        var localScale = trans_model.localScale;
        // Only the model's x scale is mirrored, and movement follows direction, not facing.
        localScale.x *= -1f;
        trans_model.localScale = localScale;
    }

    private void DestroyMonster()
    {
        SmartPool.Despawn(gameObject);
    }

    private void GameOver()
    {
        // IDLE makes Update skip all behaviour after any knockback slide.
        state = State.IDLE;
        animator.Play("idle_1");
        // Removed here too; OnEnable subscribes again on the next spawn.
        PopupGame.ins.gameover -= gameover;
    }
}
