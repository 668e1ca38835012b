// Stand-in de Unity : les composants intégrés qu'appellent les scripts. Pas de rendu, de son ni de moteur physique :
// les corps gardent leur vitesse sans bouger, et l'hôte envoie les messages de contact.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal virtual bool Touches(Vector2 point, float radius) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // La boîte, à l'échelle de l'objet, autour de sa position
        internal override bool Touches(Vector2 point, float radius)
        {
            Vector2 center = transform.position;
            float halfX = Math.Abs(size.x * transform.localScale.x) / 2;
            float halfY = Math.Abs(size.y * transform.localScale.y) / 2;
            float dx = Math.Max(Math.Abs(point.x - center.x) - halfX, 0f);
            float dy = Math.Max(Math.Abs(point.y - center.y) - halfY, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Touches(Vector2 point, float r)
        {
            float scale = Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y));
            Vector2 d = point - (Vector2)transform.position;
            return Math.Sqrt(d.x * d.x + d.y * d.y) <= radius * scale + r;
        }
    }

    public sealed class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum RigidbodyConstraints2D { None = 0, FreezePosition = 3 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float drag;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        // Une force pendant un pas fixe
        public void AddForce(Vector2 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public enum ForceMode { Acceleration = 5 }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;

        // En accélération : la masse ne compte pas ; la vitesse angulaire est plafonnée
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The torque is added as it is, without being turned by the body's rotation, and the
            // mode argument is not read; in Unity, AddRelativeTorque takes the torque in the
            // body's local space.
            angularVelocity += torque * Time.fixedDeltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) { m_Floats[nameID] = value; }
        public float GetFloat(int nameID) { return m_Floats.TryGetValue(nameID, out float value) ? value : 0f; }
    }

    public class Renderer : Behaviour
    {
        // Posé par l'hôte : rien n'est rendu ici
        public bool isVisible;
        private Material m_Material;

        public Material material { get { return m_Material ?? (m_Material = new Material()); } }
    }

    // Une image vide de la taille donnée
    public class Sprite : Object
    {
        public Sprite(float width, float height)
        {
            bounds = new Bounds { size = new Vector3(width, height, 0f) };
        }

        public Bounds bounds { get; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
        public bool flipX;
    }

    // Pas d'animation ici
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        /// <summary>
        /// The screen is a fixed 800 × 600 pixels in this stub; in Unity these read-only values
        /// follow the actual screen or render target.
        /// </summary>
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        // La caméra active marquée MainCamera
        public static Camera main
        {
            get { return Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled && c.tag == "MainCamera"); }
        }

        // Orthographique : l'écran couvre 2 × orthographicSize de haut autour de la caméra
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unitsPerPixel, c.y + (position.y - pixelHeight / 2f) * unitsPerPixel, c.z + position.z);
        }
    }

    // Pas de son ici : la durée seule
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Nothing plays here, so isPlaying stays true until Pause or Stop, whereas Unity sets it
        /// back to false when a non-looping clip reaches its end.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }

        // Noté pour l'hôte
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Engine.ClipsPlayedAtPoint.Add(clip);
        }
    }
}
