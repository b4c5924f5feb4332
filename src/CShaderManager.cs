using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the board's shared material and the models' shared materials for the magic-selection mode.
/// </summary>
public class CShaderManager : MonoBehaviour
{
    public Material PanSharedMaterial;

    public string ShaderMeltalic = "_Metallic";

    private Dictionary<string, Material> m_ModelSharedMaterials = new Dictionary<string, Material>();

    void Awake()
    {
        Global.ShaderManager = this;

        if (PanSharedMaterial == null)
            PanSharedMaterial = new Material(Shader.Find("Standard"));
    }

    // 선택 모드에서는 판 전체를 어둡게 (선택 가능한 칸은 복사본에 0을 쓴다)
    public void SelectMode(bool enable)
    {
        PanSharedMaterial.SetFloat(ShaderMeltalic, enable ? 0.5f : 0f);
    }

    /// <summary>
    /// Keeps the first material registered under a name.
    /// </summary>
    public void AddModelSharedMaterial(string name, Material shared)
    {
        if (!m_ModelSharedMaterials.ContainsKey(name))
            m_ModelSharedMaterials.Add(name, shared);
    }

    public Material GetModelMaterial(string name)
    {
        Material material;
        m_ModelSharedMaterials.TryGetValue(name, out material);
        return material;
    }

    public void ClearModelSharedMaterial()
    {
        m_ModelSharedMaterials.Clear();
    }
}
