/*
 * Dents a mesh when a body tagged "Gulle" hits it, with the push scaled by the hit speed. Each
 * vertex is carried into world space with scale, rotation and position, then tested against the
 * impact point. If it is close enough it is pushed toward the object's pivot and rotated back into
 * local space. The edited array then goes to the shared mesh and, if adjustCollider is set, to the
 * collider.
 */
using UnityEngine;

public class MeshDeformer01 : MonoBehaviour {
	
	public MeshFilter meshFilter;
	public MeshCollider col;
	public bool adjustCollider;
	public bool convexCollider;
	
	public float yumusaklikYuzdesi = 0.2f;
	public float etkiAlani = 10.0f;
	
	void OnCollisionEnter(Collision _collision) {
		if (_collision.gameObject.tag == "Gulle") {
			meshDeform(_collision.gameObject.transform.position, _collision.rigidbody.velocity.magnitude);
		}
		
	}
	
	public void meshDeform(Vector3 originPos, float force) {
		Vector3[] vertices = meshFilter.mesh.vertices;
		for (int i = 0; i < vertices.Length; i++) {
			Vector3 scaleVec = Vector3.Scale(vertices[i], gameObject.transform.localScale);
			Vector3 pos = meshFilter.transform.position + meshFilter.transform.rotation * scaleVec;
			Vector3 raycastVec = pos - originPos;
			Vector3 inversRaycastVec = gameObject.transform.position - pos;
			
			if (raycastVec.sqrMagnitude < etkiAlani) {
				// Example: with etkiAlani 10, a squared distance of 4, force 50 and
				// yumusaklikYuzdesi 0.2, the ratio is 0.4 and the push is 50 * 0.6 * 0.2 / 100 =
				// 0.06.
				float etiklenmeYuzdesi = Mathf.Clamp01(raycastVec.sqrMagnitude / etkiAlani);
				float gelecekGuc = force * (1.0f - etiklenmeYuzdesi) * yumusaklikYuzdesi / 100;
				// Slerp with t = 1 returns the second vector's direction, so the push always
				// points at the object's pivot.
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
