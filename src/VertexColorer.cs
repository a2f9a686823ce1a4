using UnityEngine;

/// <summary>
/// Runs in edit mode too, so colors show in the editor; a MeshFilter is required.
/// </summary>
[ExecuteInEditMode][RequireComponent (typeof (MeshFilter))]
public class VertexColorer : MonoBehaviour {
	public Color32 MyColor;
	public bool UseSharedMesh;

	private Mesh ourMesh;
	private Color32[] ourMeshColors;

	public Color32 Color {
		get { return MyColor; }
		set { SetColor(value); }
	}
	
	// Use this for initialization
	void Awake () {
		SetColor(MyColor);
	}

	// simply resets all vertex colors to this
	protected void SetColor(Color32 newColor) {
		// might need to wait a frame for unity to import light mesh
		if (ourMeshColors == null || ourMeshColors.Length == 0) {
			SetupMeshColors();
		}

		// Every vertex gets the same color.
		for (int i=0; i<ourMeshColors.Length; i++) {
			ourMeshColors[i] = newColor;
		}

		ourMesh.colors32 = ourMeshColors;

		// now save our color
		MyColor = newColor;
	}
	protected void SetupMeshColors() {
		// grab our mesh
		if (ourMesh == null) {
			// The shared mesh tints every object using it; .mesh gives this object its own copy.
			if (UseSharedMesh) {
				ourMesh = GetComponent<MeshFilter>().sharedMesh;
			} else {
				ourMesh = GetComponent<MeshFilter>().mesh;
			}
		}
		
		if (ourMesh == null) {
			// really need one, so make it
			CreateQuadMesh();
		}
		
		// create our color array
		ourMeshColors = new Color32[ourMesh.vertexCount];
	}

	private void CreateQuadMesh() {
		ourMesh = new Mesh();
		ourMesh.name = "SectionQuad";
		
		Vector3[] verts = new Vector3[] { 
			new Vector3(-0.5f, -0.5f),
			new Vector3(-0.5f, 0.5f), 
			new Vector3(0.5f, 0.5f), 
			new Vector3(0.5f, -0.5f) };
		
		// we don't seem to care about uvs for vertex colors, but need these anyways
		Vector2[] uvs = new Vector2[] { 
			new Vector2(0, 0), 
			new Vector2(0, 1),
			new Vector2(1, 1),
			new Vector2(1, 0) };
		
		// Two triangles, 0-1-3 and 1-2-3, cover a unit quad centred on the origin.
		int[] tris = new int[] { 0, 1, 3, 1, 2, 3 };
		
		ourMesh.vertices = verts;
		ourMesh.uv = uvs;
		ourMesh.triangles = tris;
		
		// update our mesh
		MeshFilter f = GetComponent<MeshFilter>();
		f.mesh = ourMesh;
	}

}
