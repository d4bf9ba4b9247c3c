/*
 * Spins a fragment's Rigidbody2D at a fixed random rate and destroys the fragment once no camera
 * renders it.
 */
using UnityEngine;

public class FragmentController : MonoBehaviour
{
    public float rotationSpeedMin = 50f;
    public float rotationSpeedMax = 200f;

    private float randomRotationSpeed;
    private Rigidbody2D rigidbody2D;

    private void Start()
    {
        rigidbody2D = GetComponent<Rigidbody2D>();
        // The magnitude lies between the min and the max, and a coin flip picks the sign, so
        // clockwise and counterclockwise are equally likely.
        randomRotationSpeed = Random.Range(rotationSpeedMin, rotationSpeedMax) * (Random.value > 0.5f ? 1 : -1);
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void Update()
    {
        rigidbody2D.MoveRotation(rigidbody2D.rotation + randomRotationSpeed * Time.deltaTime);
    }
}
