/*
 * Crossfades two MusicPlay_BW players when the player enters this trigger. MusicPlayer0 fades up
 * to 1 and MusicPlayer1 down to 0, each by deltaTime per frame, so a full fade takes about a
 * second. Entering also clears change on the paired changer so its fade stops. Update keeps fading
 * while change is set and either volume is off target.
 */
using UnityEngine;

public class MusicPlayerChanger : MonoBehaviour
{
    [SerializeField] GameObject MusicPlayer0;
    [SerializeField] GameObject MusicPlayer1;
    [SerializeField] GameObject MusicPlayerChanger2;
    public bool change;
    void OnTriggerEnter2D(Collider2D collider)
    {
        // Matches the object named Player, not the tag.
        if (collider.gameObject == GameObject.Find("Player"))
        {
            Repeater();
            if (MusicPlayerChanger2 != null)
            {
                MusicPlayerChanger2.GetComponent<MusicPlayerChanger>().change = false;
            }
        }
    }
    void Update()
    {
        if ((MusicPlayer1.GetComponent<MusicPlay_BW>().volume_adjuster != 0) || (MusicPlayer0.GetComponent<MusicPlay_BW>().volume_adjuster != 1))
        {
            if (change)
            {
                Repeater();
            }
        }
        else
        {
            change = false;
        }
    }
    void Repeater()
    {
        if (MusicPlayer0.GetComponent<MusicPlay_BW>().volume_adjuster < 1)
        {
            MusicPlayer0.GetComponent<MusicPlay_BW>().volume_adjuster += Time.deltaTime; 
        }
        else
        {
            MusicPlayer0.GetComponent<MusicPlay_BW>().volume_adjuster = 1;
        }

        if (MusicPlayer1.GetComponent<MusicPlay_BW>().volume_adjuster > 0)
        {
            MusicPlayer1.GetComponent<MusicPlay_BW>().volume_adjuster -= Time.deltaTime;
        }
        else
        {
            MusicPlayer1.GetComponent<MusicPlay_BW>().volume_adjuster = 0;
        }
        change = true;
    }
}
