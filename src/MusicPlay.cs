using UnityEngine;

/// <summary>
/// Plays one clip at the global music volume times its own crossfade weight.
/// </summary>
public class MusicPlay:MonoBehaviour
{
    public AudioClip AudClp;
    public AudioSource AudSou;
    public float volume_adjuster = 1;
    // Start is called before the first frame update
    void Start()
    {
        AudSou.clip = AudClp;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so setting changes take effect at once.
        AudSou.volume = Global.music * volume_adjuster;
    }
}
