/*
 * Dents a mesh when a body tagged "Gulle" hits it, using a linear falloff with distance from the
 * impact point. The strength is first scaled by the hit speed and yumusaklikYuzdesi / 100. Each
 * vertex inside etkiAlani is then pushed toward the object's pivot in world space and rotated back
 * into local space. The result is written to the shared mesh and optionally to the collider.
 */
using UnityEngine;

public class MeshDeformer02 : MonoBehaviour {
	
	public MeshFilter meshFilter;
	public MeshCollider col;
	public bool adjustCollider;
	public bool convexCollider;
	
	public float yumusaklikYuzdesi = 0.1f;
	public float etkiAlani = 5.0f;
	
	void OnCollisionEnter(Collision _collision) {
		if (_collision.gameObject.tag == "Gulle") {
			meshDeform(_collision.gameObject.transform.position, _collision.rigidbody.velocity.magnitude);
		}
		
	}
	
	public void meshDeform(Vector3 originPos, float force) {
		float calculatedForce = force * (yumusaklikYuzdesi / 100);
		Vector3[] vertices = meshFilter.mesh.vertices;
		for (int i = 0; i < vertices.Length; i++) {
			Vector3 scaleVec = Vector3.Scale(vertices[i], gameObject.transform.localScale);
			Vector3 pos = meshFilter.transform.position + meshFilter.transform.rotation * scaleVec;
			Vector3 raycastVec = pos - originPos;
			Vector3 inversRaycastVec = gameObject.transform.position - pos;
			
			// Beyond etkiAlani the ratio clamps to 1 and the push is zero, and a vertex exactly at
			// the impact gets 0 and is skipped. Example: etkiAlani 5, distance 2, hit speed 50 and
			// yumusaklikYuzdesi 0.1 give a strength of 0.05 and a push of 0.6 * 0.05 = 0.03.
			float etkilenmeYuzdesi = Mathf.Clamp01(raycastVec.magnitude / etkiAlani);
			if (etkilenmeYuzdesi > 0) {
				float gelecekGuc = (1 - etkilenmeYuzdesi) * calculatedForce;
				// Slerp with t = 1 yields the second vector's direction, which points at the
				// pivot.
				Vector3 gelecekVec = Vector3.Slerp(raycastVec, inversRaycastVec, 1.0f).normalized * gelecekGuc;
				vertices[i] += Quaternion.Inverse(gameObject.transform.rotation) * gelecekVec;
			}
		}
		meshFilter.sharedMesh.vertices = vertices;
		meshFilter.sharedMesh.RecalculateBounds();
		if (adjustCollider) {
			col.sharedMesh = meshFilter.sharedMesh;
			col.convex = convexCollider;
		}
	}
}
