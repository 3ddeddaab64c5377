using UnityEngine; 

// An instance of this class create a tile as a 3d hexagon
public class DrawHexTile : MonoBehaviour {
	
	// Need a MeshFilter for this GameObject
	protected MeshFilter meshFilter; 
	
	// Need a MeshRenderer for this GameObject
	protected MeshRenderer meshRenderer;

	void Awake() {
		// Get this instance's MeshFilter
		meshFilter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));
		
		// Create the Mesh object for the MeshFilter
		CreateGeometry();
	}

	void Start() 
	{
	}
	
	void Update() 
	{
	}

	// Creates the triangular geometries and adds vertex colors
	void CreateGeometry() {
		// Add new MeshFilter and MeshRenderer components to this instance's GameObject
		meshFilter = (MeshFilter)gameObject.AddComponent(typeof(MeshFilter));
		meshRenderer = (MeshRenderer)gameObject.AddComponent(typeof(MeshRenderer));

		// A triangle is defined by its width and height
		float triWidth = .2f;
		float triHeight = .2f;

		// The mesh contains a list of vertices, a list of vertex indices, and a list of vertex colors
		Mesh mesh = meshFilter.mesh;

		// Create a list with 7 vertices
		Vector3[] vertices = new Vector3[7];
		// Flat hexagon in the XZ plane around vertex 1: two corners at z = ±0.0866 and x = ±0.05,
		// two more at x = ±0.1, giving a radius of 0.1.
		vertices[0] = new Vector3( 0.05f, 0f, -0.0866f );
		vertices[1] = new Vector3( 0f, 0f, 0f );
		vertices[2] = new Vector3( -0.05f, 0f, -0.0866f );
		vertices[3] = new Vector3( 0.1f, 0f, 0f );
		vertices[4] = new Vector3( 0.05f, 0f, 0.0866f );
		vertices[5] = new Vector3( -0.1f, 0f, 0f );
		vertices[6] = new Vector3( -0.05f, 0f, 0.0866f );		
		
		// Each fan triangle is listed in both windings, so the hex renders from above and from
		// below.
		int[] triangles = new int[] { 
			2,1,0,
			0,1,3,
			3,1,4,
			4,1,6,
			6,1,5,
			5,1,2,
			0,1,2,
			3,1,0,
			4,1,3,
			6,1,4,
			5,1,6,
			2,1,5,
			 };
		
		Color[] colors = new Color[7];
		colors[0] = Color.gray;
		colors[1] = Color.gray;
		colors[2] = Color.gray;
		colors[3] = Color.gray;
		colors[4] = Color.gray;
        colors[5] = Color.gray;
        colors[6] = Color.gray;

		Vector2[] uvs = new Vector2[7];
	     // UVs map the hex corners onto the unit square, with the centre at 0.5, 0.5.
	     uvs[0] = new Vector2( .75f, 1.0f);
	     uvs[1] = new Vector2( .5f,  .5f);
	     uvs[2] = new Vector2( .25f, 1.0f);
	     uvs[3] = new Vector2( 1.0f ,0.5f);
	     uvs[4] = new Vector2( .75f, 0.0f);
	     uvs[5] = new Vector2( .0f,  .5f);
	     uvs[6] = new Vector2( .25f, 0.0f);

		
		// Clear the mesh
		mesh.Clear();
		
		// Assign the vertex index list, the vertex coordinate list, and the vertex color list to the mesh.
		mesh.vertices = vertices;
		mesh.triangles = triangles;
		mesh.uv = uvs;
		mesh.colors = colors;

		// If the mesh does not have a normal list then method RecalculateNormals() throws an error
		mesh.normals = new Vector3[7];
		mesh.RecalculateNormals();
				
		// Assign a material to the MeshRenderer
		meshRenderer.material = (Material)Resources.Load("3d/Materials/White");
	}
}
