using UnityEngine;

namespace UnityStandardAssets.Effects
{
    /// <summary>
    /// Collects the child particle systems and multiplies each one's start size and start speed by multiplier.
    /// </summary>
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;
        void Start()
        {
            var systems = GetComponentsInChildren<ParticleSystem>();
            foreach (var system in systems)
            {
                ParticleSystem.MainModule mainModule = system.main;
                mainModule.startSizeMultiplier *= multiplier;
                mainModule.startSpeedMultiplier *= multiplier;
            }
        }
    }
}
