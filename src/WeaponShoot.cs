/*
 * Fires bullets toward the mouse cursor with a short cooldown between shots and a reload after a
 * set count. Update recomputes the unit aim each frame. On Fire1 while canShoot is set, it spawns
 * a bullet, counts it, sets a 0.19 second cooldown, plays the gun sound and sets the parent
 * Animator's Shooting flag. FixedUpdate re-enables shooting after the cooldown and clears Shooting
 * while shooting is allowed. After Current_Weapon shots it starts a 1 second reload.
 */
using UnityEngine;

public class WeaponShoot : MonoBehaviour
{

    public float volLowRange = .5f;
    public float volHighRange = 1f;
    private float gunCooldown;
    private bool coolingdown;
    public bool canShoot;
    public GameObject weapon;
    public GameObject Bullet;
    private Transform _myTransform;
    private Vector2 _lookDirection;
    private const float ShootForce = 20f;
    private int bulletCounter;
    public int Current_Weapon;
    public AudioClip Gunfile;
    private bool GunSound;
    AudioSource source;
    private Animator animweapon;
    private float animcool;
    public bool ShootingFalse;
    // Use this for initialization
    void Start()
    {
        if (!Bullet)
            Debug.LogError("Bullet is not assigned to the script!");
        _myTransform = transform;


        source = GetComponent<AudioSource>();

        animweapon = GetComponentInParent<Animator>();
        animweapon.SetBool("Shooting", false);



    }

    // Update is called once per frame
    void Update()
    {
        var mouseScreenPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        var characterScreenPoint = Camera.main.WorldToScreenPoint(_myTransform.position);
        var characterScreenPosition = new Vector2(characterScreenPoint.x, characterScreenPoint.y);
        _lookDirection = mouseScreenPosition - characterScreenPosition;
        _lookDirection.Normalize();


        if (Input.GetButtonDown("Fire1") && canShoot == true)
        {
            Debug.Log("shooting");
            ShootBullet();
            bulletCounter += 1;
            // This is an absolute deadline checked against Time.time in FixedUpdate. A shot at
            // 10.00 s allows the next one after 10.19 s.
            gunCooldown = Time.time + .19f;
            animweapon.SetBool("Shooting", false);
            canShoot = false;

            GunSound = true;

            GunShooting();
        }
      
    }

    void FixedUpdate()
    {
        if (canShoot == false && Time.time > gunCooldown)
        {
            canShoot = true;

        }
        GunShootingCancel();

        // The count rises by one per shot and is reset here. With Current_Weapon at 6, the sixth
        // shot starts the reload, which pushes the deadline one second ahead.
        if (bulletCounter == Current_Weapon)
        {
            Debug.Log("reload");
            animweapon.SetBool("Shooting", false);
            gunCooldown = Time.time + 1f;
            bulletCounter = 0;
            canShoot = false;
        }

    }

    private void ShootBullet()
    {

        var bullet = Instantiate(Bullet, _myTransform.position, _myTransform.rotation);

        if (bullet != null)
        {
            Physics2D.IgnoreCollision(bullet.GetComponent<Collider2D>(), gameObject.GetComponent<Collider2D>());
        }

        Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
        // The aim has unit length, so the impulse has magnitude 20. The bullet is removed after
        // half a second.
        rb.AddForce(_lookDirection * ShootForce, ForceMode2D.Impulse);

        Destroy(bullet, .5f);

    }


    private void GunShooting()
    {
        if (GunSound == true)
        {
            source.PlayOneShot(Gunfile, volLowRange);
        }





        animweapon.SetBool("Shooting", true);
    }
    private void GunShootingCancel()

    {
        if (canShoot == true)
        {
            Debug.Log("Cancelado el tiro");
            animweapon.SetBool("Shooting", false);
        }
    }
}
