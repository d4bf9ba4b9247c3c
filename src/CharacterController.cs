using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player ship: force-based steering, auto-move to screen centre, meteor hits and spin.
/// </summary>
public class CharacterController : MonoBehaviour
{
    private Rigidbody2D rigidbody2d;
    private Animator naveAnimator;

    float horizontal;
    float vertical;

    [SerializeField] private float speed = 8f;
    /// <summary>
    /// At 50 physics steps per second, 0.99 per step leaves about 60% of the speed after one second
    /// without input.
    /// </summary>
    float slowDown = 0.99f; // Multiplicador de freio aplicado a cada passo de física
    [SerializeField] private float moveToCenterDuration = 2f;

    public bool canMove = true; // Controls if the player can move
    private bool isMovingToCenter = false; // Track if the player is moving to the center


    private Vector2 targetPosition;

     [SerializeField] private float rotationSpeed = 180f; // 180 graus por segundo
    [SerializeField] private float rotationDuration = 16;   // Tempo de 16 segundos
    private bool isRotating = false;  // Flag para evitar múltiplos inicios de rotação


    private AudioSource audioSource;
    [SerializeField] private AudioClip[] hitMetoroClips;

    private int numMeteoros;



    // Start is called before the first frame update
    void Start()
    {
        rigidbody2d = GetComponent<Rigidbody2D>();
         naveAnimator = GetComponent<Animator>();
         audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Obtém os inputs do teclado
        horizontal = Input.GetAxis("Horizontal");
        // Input is read in Update and consumed in FixedUpdate, so the last frame's values apply to
        // each physics step.
        vertical = Input.GetAxis("Vertical");
    }

    private void FixedUpdate()
    {
        if (canMove)
        {
            // Calcula a direção do movimento da nave
            Vector2 direction = new Vector2(horizontal, vertical);
            // Normalizing keeps diagonal thrust equal to straight thrust.
            direction = direction.normalized;

            // Aplica a fisica da nave com a velocidade
            if (direction.magnitude > 0)
            {
                rigidbody2d.AddForce(direction * speed);
            }
            else
            {
                // Depois da nave acelerar, ela vai parar lentamente
                rigidbody2d.velocity *= slowDown;
            }

            // Limita a velocidade maxima da nave
            float maxSpeed = 8f;
            // Caps velocity at 8 units per second regardless of thrust.
            if (rigidbody2d.velocity.magnitude > maxSpeed)
            {
                rigidbody2d.velocity = rigidbody2d.velocity.normalized * maxSpeed;
            }
        }
        else if (isMovingToCenter)
        {
            MoveToCenter();
        }
    }

    private void MoveToCenter()
    {
        // The target is recomputed each step from the main camera, so it follows a moving camera.
        targetPosition = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width / 2, Screen.height / 2));

        // Move the player gradually to the center
        rigidbody2d.position = Vector2.Lerp(rigidbody2d.position, targetPosition, Time.deltaTime / moveToCenterDuration);

        if (Vector2.Distance(rigidbody2d.position, targetPosition) < 0.1f)
        {
            isMovingToCenter = false;
            rigidbody2d.velocity = Vector2.zero;
        }
    }

    /// <summary>
    /// Velocity is cleared so momentum does not fight the position interpolation.
    /// </summary>
    public void StartMoveToCenter()
    {
        canMove = false; // Disable manual movement
        isMovingToCenter = true; // Start moving to the center
        rigidbody2d.velocity = Vector2.zero; // Stop automatic velocity
    }

    public void AllowMovement()
    {
        canMove = true;
    }

    // Trata as colisoes da nave com meteoros e com o centro
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Meteoro"))
        {
            naveAnimator.SetTrigger("Hit");
            // Each hit lowers thrust to 4 for the rest of the scene.
            speed = 4f;
            // hitMetoroClips must be non-empty or indexing fails.
            AudioClip clip = hitMetoroClips[Random.Range(0, hitMetoroClips.Length)];
            PlaySound(clip);
            numMeteoros++;

            // DeadMenu loads only after 9999 hits.
            if(numMeteoros >= 9999)
            {
                SceneManager.LoadScene("DeadMenu");
            }

        }

        if (collision.gameObject.CompareTag("OnMid"))
        {
            rigidbody2d.position = Vector2.Lerp(rigidbody2d.position, targetPosition, Time.deltaTime / moveToCenterDuration);

            if (Vector2.Distance(rigidbody2d.position, targetPosition) < 0.1f)
            {
                isMovingToCenter = false;
                rigidbody2d.velocity = Vector2.zero;
            }
        }
    }

    // Coloca a nave girando
    public void StartRotation()
    {
        // The flag ignores triggers that arrive while a spin is already running.
        if (!isRotating)
        {
            isRotating = true;
            StartCoroutine(RotateNave());
        }
    }

    private IEnumerator RotateNave()
    {
        float timer = 0f;

        // Defaults give 180 degrees per second for 16 s, eight full turns before the reset.
        while (timer < rotationDuration)
        {
            // Incrementa a rotação da nave pelo valor de rotationSpeed por segundo
            float rotationAmount = rotationSpeed * Time.deltaTime;
            transform.Rotate(0, 0, rotationAmount);  // Gira no eixo Z

            timer += Time.deltaTime;
            yield return null;  // Espera pelo próximo frame
        }

        // Reseta a rotação para garantir que o ângulo final seja zero (ou outro ângulo desejado)
        transform.rotation = Quaternion.identity;

        // Reseta a flag se a nave nao estiver girando
        isRotating = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("RotateTrigger"))
        {
            Debug.Log("StartRotation");
            StartRotation();
        }
    }

    public void PlaySound(AudioClip clip)
    {
        audioSource.PlayOneShot(clip);
    }

}
