/*
 * Scrolls its Rigidbody2D left at speed. Once the player touches its trigger, it re-enables ship
 * movement and, after a delay, spawns random meteor prefabs at spawnPoint. Update runs the delay
 * through startSpawn and startTimer, then starts SpawnObjectsForTime, whose isSpawning flag blocks
 * new triggers while it runs. After 150 s of scene time the scrolling stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CanMoveCollider : MonoBehaviour
{
    public float speed = -2f;
    public float spawnRate = 0.5f;
    public float spawnRangeY = 5;
    public float sceneTimer;
    /// <summary>
    /// The first countdown is 5 s. Once a spawn wave starts it is reset to 10 s, which is the delay
    /// used on the next trigger.
    /// </summary>
    private float startTimer = 5;

    private Rigidbody2D rigidbody2D;
    public GameObject[] meteoros; // Array to hold the prefabs of objects you want to spawn
    public Transform spawnPoint; // The point where the objects will be spawned

    private bool isSpawning = false;
    private bool startSpawn = false;

    public void Start()
    {
        // Get the Rigidbody2D component from this GameObject
        rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        CharacterController nave = collision.gameObject.GetComponent<CharacterController>();

        if (collision.CompareTag("Player") && !isSpawning && nave != null)
        {
            nave.canMove = true;
            startSpawn = true;
        }

    }

    private void Update()
    {
        if (startSpawn)
        {
            startTimer -= Time.deltaTime;
        }

        if(startTimer <= 0)
        {
            // With the defaults this runs for 40 s with one spawn every 0.5 s, which makes about
            // 80 meteors.
            StartCoroutine(SpawnObjectsForTime(40f));
            startSpawn = false;
            startTimer = 10f;
        }


        sceneTimer += Time.deltaTime;

        if(sceneTimer >= 150f)
        {
            speed = 0f;
        }
    }

    private IEnumerator SpawnObjectsForTime(float duration)
    {
        isSpawning = true;
        float endTime = Time.time + duration;

        while (Time.time < endTime)
        {
            SpawnObject();
            yield return new WaitForSeconds(spawnRate);
        }

        isSpawning = false;
    }

    private void SpawnObject()
    {
        GameObject objectPrefab = meteoros[Random.Range(0, meteoros.Length)];
        // Y is picked uniformly within spawnRangeY above or below spawnPoint, so 5 gives a 10-unit
        // band; X is always spawnPoint's.
        Vector2 spawnPosition = new Vector2(spawnPoint.position.x, Random.Range(spawnPoint.position.y - spawnRangeY, spawnPoint.position.y + spawnRangeY));
        Instantiate(objectPrefab, spawnPosition, Quaternion.identity);
    }

    private void FixedUpdate()
    {
        // Update the position of the object
        Vector2 position = rigidbody2D.position;
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the default speed of
        // -2 moves the object 2 units left per second.
        position.x += speed * Time.deltaTime;

        // Apply the new position to the Rigidbody2D
        rigidbody2D.MovePosition(position);
    }
}
