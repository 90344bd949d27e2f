/*
 * On each left click, casts a ray from the main camera at this object's own collider, up to 100
 * units; on a hit, CreateRoad spawns the road prefab there with a new flat quad mesh, matWall and
 * no shadows.
 */
using UnityEngine;

public class MeshTutor : MonoBehaviour {

    public Material matWall;
    public GameObject prefabRoad;

    void Update () {
        if (Input.GetMouseButtonDown (0)){
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

            RaycastHit hit;
			hit = new RaycastHit ();
            // Only this object's collider is tested, so clicks elsewhere create nothing.
            if (GetComponent<Collider>().Raycast (ray, out hit, 100)){
                 CreateRoad (hit.point);
            }
        }
    }
    
    void CreateRoad (Vector3 roadStart){
        GameObject nRoad = Instantiate (prefabRoad);
        // The 0.01 lift keeps the quad just above the clicked surface.
        nRoad.transform.position = roadStart + new Vector3 (0f, 0.01f, 0f);
        float roadWitdh = 1.0f;
        // Width 1 gives x from 0 to 1 and z from -0.5 to 0.5 locally.
        Vector3[] meshVertices = new Vector3[]
        {
            new Vector3(0, 0, -roadWitdh / 2f),
            new Vector3(0, 0, roadWitdh / 2f),
            new Vector3(1f, 0, roadWitdh / 2f),
            new Vector3(1f, 0, -roadWitdh / 2f)
        };
        
        int[] meshIndices = new int[]
        {
            0,1,2,
            2,3,0,
        };
        
        Vector2[] meshUV = new Vector2[]
        {
            new Vector2(0, 0),
            new Vector2(1, 0),
            new Vector2(1, 1),
            new Vector2(0, 1)
        };
        
        Vector3[] meshNormals = new Vector3[]
        {
            Vector3.up,
            Vector3.up,
            Vector3.up,
            Vector3.up
        };
        
        Mesh mesh = new Mesh ();
        mesh.vertices = meshVertices;
        mesh.triangles = meshIndices;
        mesh.uv = meshUV;
        mesh.normals = meshNormals;
        mesh.Optimize ();
        // Without a MeshFilter and MeshRenderer on the prefab, these lookups give null and the
        // assignments throw.
        MeshFilter mf = nRoad.GetComponent<MeshFilter> ();
        mf.mesh = mesh;
        MeshRenderer mr = nRoad.GetComponent<MeshRenderer> ();
        mr.material = matWall;
        mr.castShadows=false;
        
        
    }
}
