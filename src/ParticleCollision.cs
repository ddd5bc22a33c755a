/*
 * Reacts to this object's particles hitting another object. GetCollisionEvents fills the reused
 * list and returns how many events it wrote. For each event, any ExtinguishableFire on the struck
 * collider is told to Extinguish. Colliders without that component are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
    private ParticleSystem m_ParticleSystem;
    private List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();

    private void Start()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }

    private void OnParticleCollision(GameObject other)
    {
        int events = m_ParticleSystem.GetCollisionEvents(other, m_CollisionEvents);

        for (int i = 0; i < events; i++)
        {
            ExtinguishableFire extinguishableFire = m_CollisionEvents[i].colliderComponent.GetComponent<ExtinguishableFire>();

            if (extinguishableFire != null)
            {
                extinguishableFire.Extinguish();
            }
        }
    }
}
