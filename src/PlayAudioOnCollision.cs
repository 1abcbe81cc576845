/*
 * Plays triggerSound on every trigger entry, and collisionSound only on collisions whose summed
 * impact force exceeds 10.
 */
using UnityEngine;

public class PlayAudioOnCollision : MonoBehaviour {
    public AudioClip collisionSound;
    public AudioClip triggerSound;

    void OnCollisionEnter(Collision c) {
        if (c.impactForceSum.magnitude > 10) {
            NGUITools.PlaySound(collisionSound);
        }
    }

    void OnTriggerEnter(Collider c) {
        NGUITools.PlaySound(triggerSound);
    }

}
