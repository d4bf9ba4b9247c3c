using Cinemachine;
using UnityEngine;

/// <summary>
/// Zooms the orthographic camera out as the ship moves away from the black hole.
/// </summary>
public class CameraZoom : MonoBehaviour
{
    [SerializeField] private Transform nave; // Referência para a nave
    [SerializeField] private Transform buracoNegro; // Referência para o buraco negro
    [SerializeField] private float minZoom = 2f; // Zoom mínimo
    [SerializeField] private float maxZoom = 6.2f; // Zoom máximo
    [SerializeField] private float zoomSpeed = 3f; // Velocidade da transição do zoom

    private CinemachineVirtualCamera virtualCamera;
    private float originalSize;

    private void Start()
    {
        // Obtém o componente CinemachineVirtualCamera
        virtualCamera = GetComponent<CinemachineVirtualCamera>();
        originalSize = virtualCamera.m_Lens.OrthographicSize;
    }

    private void Update()
    {
        // Calcula a distância entre a nave e o buraco negro
        float distance = Vector2.Distance(nave.position, buracoNegro.position);

        // Calcula o novo valor de zoom com base na distância
        float targetZoom = Mathf.Lerp(minZoom, maxZoom, distance / 10f);

        // Aplica o zoom suavemente
        virtualCamera.m_Lens.OrthographicSize = Mathf.Lerp(
            virtualCamera.m_Lens.OrthographicSize,
            targetZoom,
            Time.deltaTime * zoomSpeed
        );
    }
}
