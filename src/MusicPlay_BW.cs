/*
 * Music player whose volume follows Global.music scaled by volume_adjuster every frame. When
 * Global.BW turns on it swaps to AudClp_BW and restarts playback, and it swaps back to AudClp when
 * the flag turns off.
 */
using UnityEngine;

public class MusicPlay_BW : MusicPlay
{
    [SerializeField] private AudioClip AudClp_BW;
    bool BW;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        AudSou.volume = Global.music * volume_adjuster;
        if (Global.BW == true)
        {
            if (BW != true)
            {
                AudSou.clip = AudClp_BW;
                AudSou.Play();
                BW = true;
            }
        }
        else
        {
            if (BW == true)
            {
                AudSou.clip = AudClp;
                AudSou.Play();
                BW = false;
            }
        }
    }
}
