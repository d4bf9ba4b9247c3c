/*
 * Counts timer1 and timer2 down by frame time on every frame with no floor, so both become
 * negative.
 */
using UnityEngine;

public class Timers : MonoBehaviour
{
    public float timer1 = 30f; 
    public float timer2 = 60f;

    void Start()
    {
       
    }

    void Update()
    {
        timer1 -= Time.deltaTime;
        timer2 -= Time.deltaTime;
    }
}
