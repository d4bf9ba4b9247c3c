// Stand-in for the Unity components that the scripts use, UI and Cinemachine included (not the real
// engine): no rendering, no sound and no animation; what they are asked to play is reported.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    // Mass 1, no gravity, no drag; the engine moves it by its velocity each step.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public float rotation { get => transform.rotation.eulerAngles.z; set => transform.rotation = Quaternion.Euler(0, 0, value); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;

        /// <summary>
        /// MovePosition and MoveRotation set the pose at once in this stub, unlike Unity, which
        /// moves the body during the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => this.position = position;
        public void MoveRotation(float angle) => rotation = angle;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        internal Collision2D(GameObject other) => gameObject = other;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main =>
            Engine.Objects.Where(o => o.activeSelf && o.CompareTag("MainCamera")).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 point) => new Vector3(
            transform.position.x + (point.x / Screen.width * 2 - 1) * halfWidth,
            transform.position.y + (point.y / Screen.height * 2 - 1) * orthographicSize,
            point.z);

        internal bool Sees(Vector3 point) =>
            Math.Abs(point.x - transform.position.x) <= halfWidth && Math.Abs(point.y - transform.position.y) <= orthographicSize;
    }

    public class SpriteRenderer : Component
    {
        internal bool visible;
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Engine.Report("animator " + gameObject.name + ": " + name);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Engine.Report("sound " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic { }

    public class RawImage : Graphic { }
}

namespace Cinemachine
{
    using UnityEngine;

    public struct LensSettings
    {
        public float OrthographicSize;
    }

    // Holds the lens and its noise settings; nothing moves the real camera.
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens;
        public T GetCinemachineComponent<T>() => GetComponent<T>();
    }

    public class CinemachineBasicMultiChannelPerlin : MonoBehaviour
    {
        public float m_AmplitudeGain;
    }
}
