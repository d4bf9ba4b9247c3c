/*
 * Shakes a Cinemachine virtual camera by setting the Perlin noise amplitude gain to
 * shakeIntensity. Update then counts shakeTime down and zeroes the gain when it runs out.
 */
using Cinemachine;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    float shakeIntensity =5.0f;
    float shakeTime = 1.0f;
    private CinemachineVirtualCamera cinemachineVirtualCamera;

    float timer;

    private CinemachineBasicMultiChannelPerlin cinemachineBasicMultiChannelPerlin;

    private void Awake()
    {
       cinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();

    }

    private void Start()
    {
        StopShake();
    }

    public void ShakeCamera()
    {
        cinemachineVirtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = shakeIntensity;

        timer = shakeTime;
    }

    public void StopShake()
    {
       cinemachineVirtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>().m_AmplitudeGain = 0f;

       timer = 0f;
    }

    /// <summary>
    /// StopShake also runs on every frame while timer is zero or less, so the gain stays at 0 when
    /// idle. With the defaults, ShakeCamera gives a gain of 5 for about 1 s.
    /// </summary>
    private void Update()
    {
        if(timer > 0)
        {
            timer -= Time.deltaTime;
        }

        if (timer <= 0)
        {
            StopShake();
        }
    }
}
