using UnityEngine;

/// <summary>
/// Meteor that drifts and spins and, on hitting the player, shakes the camera and bursts into
/// fragments.
/// </summary>
public class MeteorosController : MonoBehaviour
{
    public GameObject[] fragmentPrefab; // Prefab dos fragmentos
    public int numberOfFragments = 5; // Número de fragmentos a serem especiados
    public float explosionForce = 5f; // Força da explosão dos fragmentos
    public float rotationSpeedMin = 50f; // Velocidade mínima de rotação
    public float rotationSpeedMax = 200f; // Velocidade máxima de rotação
    public float speed = -2f; // Velocidade da movimentação do asteróide

    private float randomRotationSpeed;
    private Rigidbody2D rigidbody2D;

    CameraShake cameraShake;

    private void Start()
    {
        //Inicializar componentes
        cameraShake = GameObject.Find("Virtual Camera").GetComponent<CameraShake>();

        rigidbody2D = GetComponent<Rigidbody2D>();

        // Criar uma fixação aleatoria de rotação
        randomRotationSpeed = Random.Range(rotationSpeedMin, rotationSpeedMax) * (Random.value > 0.5f ? 1 : -1);
    }


    // Destruir meteoros caso eles saiam da visibilidade da câmera
    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    // Caso colidir com a nave, tremer a tela e criar fragmentos usando a função Explode
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Shake and fragments are made before Destroy, while the position is still valid.
            cameraShake.ShakeCamera();
            Explode();
            Destroy(gameObject);
        }
    }

    // Cria fragmentos do meteoro dentro de um raio
    private void Explode()
    {
        for (int i = 0; i < numberOfFragments; i++)
        {

            // fragmentPrefab must be non-empty; every fragment starts at the meteor's centre.
            GameObject fragment = Instantiate(fragmentPrefab[Random.Range(0, fragmentPrefab.Length)], transform.position, Quaternion.identity);
            Rigidbody2D rb = fragment.GetComponent<Rigidbody2D>();

            // Fragments without a Rigidbody2D are created but get no push.
            if (rb != null)
            {
                // Calcular o vetor de forca
                Vector2 explosionDirection = Random.insideUnitCircle.normalized;

                // Aplicar a forca
                rb.AddForce(explosionDirection * explosionForce, ForceMode2D.Impulse);
            }
        }
    }

    private void FixedUpdate()
    {
        // Update the position of the enemy
        Vector2 position = rigidbody2D.position;
        position.x += speed * Time.deltaTime;

        // Apply the new position to the Rigidbody2D
        rigidbody2D.MovePosition(position);

        rigidbody2D.MoveRotation(rigidbody2D.rotation + randomRotationSpeed * Time.deltaTime);
    }
}
