/*
 * Component with lives that loses dmg per Receive. At zero or below it toggles each object in act,
 * spawns the optional Death prefab turned ang degrees about z, and destroys its own object.
 */
using UnityEngine;

public class DamageReceiver : MonoBehaviour
{
    [SerializeField] private GameObject Death;
    [SerializeField] private int maxlives = 1;
    [SerializeField] private int point = 1;
    [SerializeField] float ang;
    [SerializeField] private GameObject[] act;
    [SerializeField] private int lives;
    public int Lives {
        get { return lives; }
        // Values above maxlives are ignored, so Lives never exceeds its start value.
        set { if (value < maxlives + 1) { lives = value; } }
    }
    public void Receive(int dmg)
    {
        Lives -= dmg;
        if (Lives <= 0)
        {
            Die();
        }
    }
    void Start()
    {
        lives = maxlives;
    }
    void Die()
    {
        {
            foreach (GameObject A in act)
            {
                A.SetActive(!(A.activeSelf));
            }
        }
        if (Death != null)
        {
            Instantiate(Death, transform.position, Quaternion.AngleAxis(ang, Vector3.forward));
        }
        Destroy(gameObject);
    }
}
