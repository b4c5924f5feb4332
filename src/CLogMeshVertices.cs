/*
 * Debug aid: its Log Vertices context-menu command writes the assigned MeshFilter's vertex
 * positions, triangle indices and UVs to the console. Each array has its own flag and is bracketed
 * by BEGIN and END lines.
 */
using UnityEngine;

public class CLogMeshVertices : MonoBehaviour 
{
    public MeshFilter MF;

    public bool Vertices = true;
    public bool Triangles;
    public bool UV;


    void Awake () 
    {
    }

    [ContextMenu("Log Vertices")]
    void PrintMeshVertices()
    {

        if (MF == null)
        {
            return;
        }

        if (Vertices)
        {
            Debug.Log("BEGIN \t- vertices");
            foreach (var i in MF.mesh.vertices)
            {
                Debug.Log(i);
            }
            Debug.Log("END\t \t- vertices");
        }
        if (Triangles)
        {
            Debug.Log("BEGIN \t- triangles");
            // Indices come as one flat list, so each three consecutive logged values make one
            // triangle.
            foreach (var i in MF.mesh.triangles)
            {
                Debug.Log(i);
            }
            Debug.Log("END\t \t- triangles");
        }
        if (UV)
        {
            Debug.Log("BEGIN \t- UV");
            foreach (var i in MF.mesh.uv)
            {
                Debug.Log(i);
            }
            Debug.Log("END\t \t- UV");
        }


    }
}
