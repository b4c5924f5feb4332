using UnityEngine;

/// <summary>
/// Firework effect. The caller turns its object on and off; the particles themselves are not
/// simulated here.
/// </summary>
public class CParticleEffect : MonoBehaviour
{
    public void Play()
    {
    }
}
