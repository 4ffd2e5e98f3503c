/*
 * Pushes the attached rigidbody forward along its own axis while it is under a speed cap, either
 * as one velocity jump per key press or as steady acceleration while the key is held.
 */
using UnityEngine;

public class VehicleNitro : MonoBehaviour {

    public enum Mode	{
        Acceleration,
        Impulse
    }

    public Mode mode;

    private Rigidbody m_rigidbody;

    public float value = 10f;
    public float maxVelocity = 50f;
    public KeyCode key = KeyCode.N;

    void OnEnable() {
        m_rigidbody = GetComponent<Rigidbody>();
    }

    void Update() {
        if (mode == Mode.Impulse) {
            if (Input.GetKeyDown(key)) {
                // The cap is checked before the push, so speed can end above it: at 45 with value
                // 10, one press gives about 55.
                if (m_rigidbody.velocity.magnitude < maxVelocity) {
                    m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.VelocityChange);
                }
            }
        }
    }

    /// <summary>
    /// Held-key acceleration runs per physics step, so its effect does not depend on frame rate.
    /// </summary>
    void FixedUpdate() {
        if (mode == Mode.Acceleration) {
            if (Input.GetKey(key)) {
                if (m_rigidbody.velocity.magnitude < maxVelocity) {
                    m_rigidbody.AddRelativeForce(Vector3.forward * value, ForceMode.Acceleration);
                }
            }
        }
    }
}
