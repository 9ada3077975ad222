/*
 * Fires a bullet toward the mouse cursor on each Fire1 press and runs a 2.2 second attack timer.
 * Update recomputes the aim every frame, then on a press resets the timer, sets attacking and
 * calls GunShooting, which spawns the bullet, keeps it from hitting this object's collider and
 * pushes it along the aim. The timer counts down in Update and stops at zero, and FixedUpdate
 * clears attacking once the timer is at or below attackTime.
 */
using UnityEngine;

public class ShootMouse : MonoBehaviour
{
    public GameObject Bullet;
    private Transform _myTransform;
    private Vector2 _lookDirection;
    private const float ShootForce = 15f;
    public float attackTime;
    public float attackTimeCounter;
    private bool AttackStart;
    private bool attacking;

    // Use this for initialization
    void Start()
    {
        if (!Bullet)
            Debug.LogError("Bullet is not assigned to the script!");
        _myTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (attackTimeCounter <= 0)
        {
            AttackStart = false;
            Debug.Log("igual a cero");
        }

        var mouseScreenPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        var characterScreenPoint = Camera.main.WorldToScreenPoint(_myTransform.position);
        var characterScreenPosition = new Vector2(characterScreenPoint.x, characterScreenPoint.y);
        // The difference is taken in screen space, so the aim follows where the object is drawn.
        // When the cursor sits on the object, Normalize leaves a zero vector and the shot gets no
        // push.
        _lookDirection = mouseScreenPosition - characterScreenPosition;
        _lookDirection.Normalize();

        // Read once a frame: a frame can hold no physics step or several.
        if (Input.GetButtonDown("Fire1"))
        {
            AttackStart = true;
            if (AttackStart == true)
            {
                attackTimeCounter = 2.2f;
            }

            attacking = true;
            GunShooting();

        }

        if (attackTimeCounter > 0)
            attackTimeCounter -= Time.deltaTime;

        if (attackTimeCounter <= 0)
        {
            // The clamp stops the overshoot from leaving the counter negative.
            attackTimeCounter = 0;
        }
    }

    void FixedUpdate()
    {
        if (attackTimeCounter <= attackTime)
        {
            attacking = false;
            Debug.Log("esmenor");
        }
    }


    private void GunShooting()
    {
        if (attacking == true )
        {
        Debug.Log("gunshoting");
        var bullet = Instantiate(Bullet, _myTransform.position, _myTransform.rotation);
        if (bullet)
        {
            Physics2D.IgnoreCollision(bullet.GetComponent<Collider2D>(), gameObject.GetComponent<Collider2D>());
            Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
            // The aim has unit length, so the impulse has magnitude ShootForce. The bullet is
            // destroyed after one second.
            rb.AddForce(_lookDirection * ShootForce, ForceMode2D.Impulse);
            Destroy(bullet, 1f);
        }
        else
        {
            Debug.LogError("Bullet not spawned!");
        }
        }
    }
}
