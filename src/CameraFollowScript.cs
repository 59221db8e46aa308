/*
 * Keeps the camera on the object tagged Player in LateUpdate, adding a random offset while a shake
 * set in Global runs. Shake type, time left and intensity live in Global. This script counts them
 * down, returns to plain follow when time runs out, and shows blackImage while
 * Global.BlackImageCounter is positive. Nothing moves or counts down while Global.Death is set.
 */
using System;
using UnityEngine;

public class CameraFollowScript : MonoBehaviour
{
    [SerializeField] float xMax;
    [SerializeField] float yMax;
    [SerializeField] float xFix;
    [SerializeField] float xMin;
    [SerializeField] float yMin;
    float Xfin;
    [SerializeField] public float yFix = 4.0f;
    public float yFixBase = 4.0f;
    float MovingSpeed = 15;
    float MovingSpeed2 = 1;
    float TimerZ = 1f;
    [SerializeField] GameObject blackImage;

    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
    void LateUpdate()
    {
        if (!Global.Death)
        {
            try
            {
                if (Global.CameraType == 0)
                {
                    transform.position = new Vector3(target.position.x, target.position.y, transform.position.z);
                }
                if (Global.CameraType == 1)
                {
                    // Offsets are whole hundredths from 0 up to just under the time left, e.g.
                    // CameraCounter 3 gives Range(0, 300)/100, so 0 to 2.99; both offsets are
                    // positive, and the shake shrinks as the counter runs down.
                    float s1 = UnityEngine.Random.Range(0, (int)(Global.CameraCounter * 100)) / 100f;
                    float s2 = UnityEngine.Random.Range(0, (int)(Global.CameraCounter * 100)) / 100f;
                    transform.position = new Vector3(target.position.x + s1, target.position.y + s2, transform.position.z);
                }
                if (Global.CameraType == 2)
                {
                    float s1 = UnityEngine.Random.Range(0, (int)(Global.CameraShakeIntensivity / Global.CameraCounter * 100)) / 100f;
                    float s2 = UnityEngine.Random.Range(0, (int)(Global.CameraShakeIntensivity / Global.CameraCounter * 100)) / 100f;
                    transform.position = new Vector3(target.position.x + s1, target.position.y + s2, transform.position.z);
                }
                if (Global.CameraCounter > 0)
                {
                    // Intensity falls by its ratio to the time left, which keeps that ratio
                    // constant, so intensity drops linearly to zero with the counter and the type
                    // 2 offset range stays the same for the whole shake.
                    Global.CameraShakeIntensivity -= Time.deltaTime * (Global.CameraShakeIntensivity / Global.CameraCounter);
                    Global.CameraCounter -= Time.deltaTime;
                }
                else
                {
                    Global.CameraCounter = 0;
                    Global.CameraType = 0;
                    blackImage.SetActive(false);
                }
                // This runs after the shake block, so a positive BlackImageCounter turns the image
                // back on even in the frame the shake ends.
                if(Global.BlackImageCounter > 0)
                {
                    Global.BlackImageCounter -= Time.deltaTime;
                    blackImage.SetActive(true);
                }
                else
                {
                    Global.BlackImageCounter = 0;
                    blackImage.SetActive(false);
                }
            }
            catch (Exception e)
            {
                // An exception is logged and skips the rest of this frame's camera updates.
                Debug.Log(e.Message);
            }
        }
    }
}
