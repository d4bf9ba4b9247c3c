using UnityEngine;

/// <summary>
/// Scrolls the scenery left until 150 s have passed, then stops.
/// </summary>
public class MoveScenario : MonoBehaviour
{
    public float speed = -2f; 
    public float sceneTimer;

    private Rigidbody2D rigidbody2D;
    // Start is called before the first frame update
    public void Start()
    {
        // Get the Rigidbody2D component from this GameObject
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        sceneTimer += Time.deltaTime;

        // Speed is set to zero once; later frames keep it at zero.
        if (sceneTimer >= 150f)
        {
            speed = 0f;
        }
    }
    private void FixedUpdate()
    {

        // Update the position of the scenario
        Vector2 position = rigidbody2D.position;
        // Uses deltaTime, which reads as the fixed step inside FixedUpdate.
        position.x += speed * Time.deltaTime;

        // Apply the new position to the Rigidbody2D
        rigidbody2D.MovePosition(position);
    }
}
