/*
 * Bloom settings and a shader set in the inspector; the class defines no methods.
 */
using UnityEngine;

public class CFastBloom : MonoBehaviour
{
    public float threshhold = 0.25f;
    public float intensity = 0.75f;
    public float blurSize = 1.0f;
    public int blurIterations = 1;
    public Shader fastBloomShader;
}
