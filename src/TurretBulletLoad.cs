/*
 * Destroys its object immediately once 0.3 seconds of physics steps have accumulated.
 */
using UnityEngine;

public class TurretBulletLoad : MonoBehaviour
{
    float timer;
    void FixedUpdate() {
        timer += Time.deltaTime;
        if (timer >= 0.3f) {
            DestroyImmediate(gameObject);
        }
    }
}
