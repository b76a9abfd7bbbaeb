// Stand-in for Unity Standard Assets' MeshCombineUtility: joins the vertices of several mesh
// instances, each moved by its matrix, into one new mesh. Written from the caller
// (CombineChildren) and the utility's public description; triangles are not kept.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    /// <summary>One mesh with every instance's vertices in order, transformed by its matrix.
    /// generateStrips only mattered to the renderer and is ignored.</summary>
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        List<Vector3> vertices = new List<Vector3>();
        foreach (MeshInstance inst in combines)
        {
            if (inst.mesh == null || inst.mesh.vertices == null) continue;
            foreach (Vector3 v in inst.mesh.vertices) vertices.Add(inst.transform.MultiplyPoint(v));
        }
        Mesh combined = new Mesh();
        combined.name = "Combined Mesh";
        combined.vertices = vertices.ToArray();
        return combined;
    }
}
