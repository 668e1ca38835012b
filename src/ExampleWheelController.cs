    using UnityEngine;

    public class ExampleWheelController : MonoBehaviour
    {
        // On définit les variables
        public float acceleration;
        // Utilisé pour visualisé les données de Motion Vectors
        public Renderer motionVectorRenderer;


        Rigidbody m_Rigidbody;

        // Start is called at the beginning
        void Start()
        {
            // On a besoin du rigidbody
            m_Rigidbody = GetComponent<Rigidbody>();
            // On met la vitesse angulaire maximale à 100
            m_Rigidbody.maxAngularVelocity = 100;
        }

        // Update is called once per frame
        void Update()
        {
            // On récupère l'input controller (flèches haut et bas)
            if (Input.GetKey(KeyCode.UpArrow))
            {
                // Up spins around local X one way and Down the other. ForceMode.Acceleration
                // ignores mass.
                m_Rigidbody.AddRelativeTorque(new Vector3(-1f, 0.0f, 0.0f) * acceleration, ForceMode.Acceleration);
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                m_Rigidbody.AddRelativeTorque(new Vector3(1f, 0.0f, 0.0f) * acceleration, ForceMode.Acceleration);
            }

            // On calcule l'amount de motion vector blur
            var motionAmount = -m_Rigidbody.angularVelocity.x / 100;
            // On met à jour sur le material _MotionAmount
            if (motionVectorRenderer)
            {
                // Angular speed is capped at 100, so motionAmount stays within ±1 and the clamp
                // saturates at 25. Renderer.material gives this renderer its own material copy.
                motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
            }
        }

        /// <summary>
        /// The property ID is looked up once instead of by name every frame.
        /// </summary>
        static class Uniforms
        {
            // Material uniforms
            internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
        }
    }
