/*
 * Flame shot that damages the first enemy it overlaps and removes itself when its animation
 * reaches a state tagged End. Each frame, isEnemy probes a circle of AttackRadius at every
 * AttackChecks point on the whatIsEnemy layers. It hits the first collider tagged Enemy through
 * whichever receiver that collider carries and, if DestroyAfterDamage is set, destroys the shot.
 */
using UnityEngine;

public class Flame_Projectile : MonoBehaviour
{
    public float MovingSpeed = 4f;
    public bool DestroyAfterDamage = true;
    public int Bullet_Damage = 1;
    [SerializeField] private float AttackRadius = 0.5f;
    private Rigidbody2D _rigidbody;
    float ang;
    int minus;
    private GameObject lastTarget;
    private Animator  _animatorController;
    private GameObject target;
    [SerializeField] private Transform[] AttackChecks;
    [SerializeField] private LayerMask whatIsEnemy;
    // Start is called before the first frame update
    void Start()
    {
        _rigidbody  = GetComponent<Rigidbody2D>();
        _animatorController = GetComponent<Animator>();
    }

// Update is called once per frame
    void Update()
    {
        isEnemy();
        if (_animatorController.GetCurrentAnimatorStateInfo(0).IsTag("End"))
        {
            Destroy(gameObject);
        }
        else
        {
            if (transform.rotation.z > 0)
            {
                minus = -1;
            }
            else { minus = 1; }
        }
    }
    private bool isEnemy()
    {
        foreach (Transform A in AttackChecks)
        {
            Collider2D[] collider2Ds = Physics2D.OverlapCircleAll(A.position, AttackRadius, whatIsEnemy);
            
            foreach (Collider2D colliderOverlap in collider2Ds)
            {
                if (colliderOverlap.gameObject.CompareTag("Enemy"))
                {
                    Debug.Log("ss");
                    target = colliderOverlap.gameObject;
                    // Only the most recently hit enemy is remembered, so a shot that survives its
                    // hit damages an enemy once per change of target rather than once per frame.
                    if (lastTarget != target)
                    {
                        // GetComponent gives null when a receiver is missing, and the empty catch
                        // swallows the resulting exception, so an enemy may carry either receiver
                        // or both.
                        try
                        {
                            target.GetComponent<DamageReceiver>().Receive(Bullet_Damage);
                        }
                        catch { }
                        try
                        {
                            target.GetComponent<BulletReceiver>().Receive(Bullet_Damage);
                        }
                        catch { }
                        lastTarget = target;
                        if (DestroyAfterDamage)
                        {
                            Destroy(gameObject);
                        }

                    }
                    // Returns on the first Enemy found, even one already hit, so later probes and
                    // colliders are not checked this frame.
                    return true;
                }
            }
        }
        return false;
    }
}
