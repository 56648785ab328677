/*
 * Spins the rigidbody about its local x axis from arrow-key input. The resulting spin rate, scaled
 * and clamped, goes to the material's "_MotionAmount" shader property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once, so SetFloat takes an int instead of a name each
        /// frame.
        /// </summary>
        internal static readonly int _MotionAmount  = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Lets torque build spin past the default angular velocity cap.
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0, 0), ForceMode.VelocityChange);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0, 0), ForceMode.VelocityChange);

        // The sign flip makes up-arrow spin (negative x) positive: -20 gives 0.2, while -40 gives
        // 0.4, which the clamp cuts to 0.25.
        float magnitude = -m_Rigidbody.angularVelocity.x / 100f;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(magnitude, -.25f, .25f));
    }
}
