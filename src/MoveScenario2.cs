using UnityEngine;

/// <summary>
/// Scenery holds still for 5 s, then scrolls left and stops at local x of -77.
/// </summary>
public class MoveScenario2 : MonoBehaviour
{
   public float speed; 
    public float sceneTimer;

    private Rigidbody2D rigidbody2D;
    // Start is called before the first frame update
    public void Start()
    {
        // Get the Rigidbody2D component from this GameObject
        rigidbody2D = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        sceneTimer += Time.deltaTime;

        if (sceneTimer >= 5f)
        {
            speed = -5f;
        }

        // Checked after the speed set, so at or past -77 the stop wins even after 5 s.
        if (gameObject.transform.localPosition.x <= -77)
        {
            speed = 0f;
        }
    }
    private void FixedUpdate()
    {

        // Update the position of the scenario
        Vector2 position = rigidbody2D.position;
        position.x += speed * Time.deltaTime;

        // Apply the new position to the Rigidbody2D
        rigidbody2D.MovePosition(position);
    }
}
