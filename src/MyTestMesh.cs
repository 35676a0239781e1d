/*
 * Builds a single-triangle mesh at startup and assigns it to the object's MeshFilter. The UVs map
 * the two top vertices to the texture's top corners and the bottom vertex to its bottom-left
 * corner.
 */
using UnityEngine;

public class MyTestMesh : MonoBehaviour {

	void Start()
	{
		Vector3[] vertices = new Vector3[3]
		{
			new Vector3(-1, 1, 0),
			new Vector3(1, 1, 0),
			new Vector3(-2, -1, 0)
		};

		Vector2[] uv = new Vector2[3]
		{
			new Vector2(0, 1),
			new Vector2(1, 1),
			new Vector2(0, 0)
		};

		int[] triangles = new int[]{ 0, 1, 2 };

        Mesh mesh = new Mesh();

        mesh.vertices = vertices;
			
		mesh.uv = uv;

		mesh.triangles = triangles;

		
		gameObject.transform.position = Vector3.zero;

		gameObject.GetComponent<MeshFilter>().mesh = mesh;

	}

    void Update () {
	
	}
}
