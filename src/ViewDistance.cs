using UnityEngine;

public class ViewDistance : MonoBehaviour {
	// This script will disable objects that are not in the game view (to save resources)
	// Use skinned = true for SkinnedMesh renderer objects.

	public bool skinned;

	void FixedUpdate () {
        Vector3 vp = Camera.main.WorldToViewportPoint(transform.position);
        // Only the pivot is tested: z > 0 means in front of the camera. E.g. (0.5, 0.5, 10) shows,
        // (1.2, 0.5, 10) hides.
        if (vp.z > 0 && vp.x > 0 && vp.x < 1 && vp.y > 0 && vp.y < 1)
        {
            // skinned picks which renderer type is toggled; the other type is never touched.
            if (skinned && GetComponent<SkinnedMeshRenderer>())
                GetComponent<SkinnedMeshRenderer>().enabled = true;
            else if (!skinned && GetComponent<MeshRenderer>())
                GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            if (skinned && GetComponent<SkinnedMeshRenderer>())
                GetComponent<SkinnedMeshRenderer>().enabled = false;
            else if (!skinned && GetComponent<MeshRenderer>())
                GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
