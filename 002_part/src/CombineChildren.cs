using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	
	/// This script combines child meshes into a single mesh upon Start().
	/// attach it to a parent which has children with mesh filters
	/// Meshes with different materials will result in multiple combined meshes, so that materials aren't being changed.
	/// The important thing is, that in the end we will have as few meshes as possible, while keeping the ability to specify materials in the 3d modelling app.
	/// This is useful, since having only one mesh is extremely fast for the graphics card to draw.
	
	public bool generateTriangleStrips = true;
	
	void  Start (){		
		Component[] filters  = GetComponentsInChildren (typeof(MeshFilter));
		// worldToLocal times each child's localToWorld puts child vertices into this object's
		// space, so combined meshes sit correctly under this transform.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		Hashtable materialToMesh = new Hashtable();
		
		for (int i=0;i<filters.Length;i++){
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;
			// Disabled renderers and filters without a mesh are skipped and left untouched.
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null){
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++){
					// Extra materials reuse the last submesh. For example, 3 materials on a
					// 2-submesh mesh give indices 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
										
					// Groups instances by material, so children sharing a material end up in one
					// combined mesh.
					ArrayList objects = (ArrayList)materialToMesh[materials[m]];
					if (objects != null){
						objects.Add(instance);					
					}
					else
					{					
						objects = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);			
					}	
				}
	
				// Hides the original only after it has been queued, so it is not drawn alongside
				// the combined mesh.
				curRenderer.enabled = false;
			}
		} 
		

		// Nothing is created if no child qualified.
		foreach (DictionaryEntry de in materialToMesh){
			ArrayList elements = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));			
			
			// We have a maximum of one material, so just attach the mesh to our own game object
			if (materialToMesh.Count == 1){
				// Make sure we have a mesh filter & renderer
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");

				MeshFilter filter1 = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter1.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			// We have multiple materials to take care of, build one mesh / gameobject for each material 
			// and parent it to this object
			else
			{
				// The identity local transform keeps vertices, already in this object's space,
				// where they belong.
				GameObject go2 = new GameObject("Combined mesh");
				go2.transform.parent = transform;
				go2.transform.localScale = Vector3.one;
				go2.transform.localRotation = Quaternion.identity;
				go2.transform.localPosition = new Vector3();
				go2.AddComponent(typeof(MeshFilter));
				go2.AddComponent("MeshRenderer");
				go2.renderer.material = (Material)de.Key;
				MeshFilter filter3 = (MeshFilter)go2.GetComponent(typeof(MeshFilter));
				filter3.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}
}
