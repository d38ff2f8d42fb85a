using UnityEngine;

namespace UnityStandardAssets.Effects
{
    /// <summary>
    /// Collects the child particle systems. The loop body is empty, so multiplier is not applied.
    /// </summary>
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;
        void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {

            }
        }
    }
}
