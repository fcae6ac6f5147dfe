/*
 * Skews a camera's projection so its image centres on this UI rect as seen through the parent
 * UICameraDirector's camera; OnEnable caches rect, camera and canvas, then each Update and
 * LateUpdate recomputes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PinVP : MonoBehaviour {
	Vector3[] regionCorners = new Vector3[4];
	Camera visibleVia;
	RectTransform canvas;

	[Tooltip ("The camera pointing at the content to be rendered. Leave blank if searching by cameraID.")]
	public Camera myCamera;

	RectTransform targetScreenRegion;
	
	public bool debugMode;

	void OnEnable(){
		targetScreenRegion = (RectTransform)transform;
		UICameraDirector cameraDirector = GetComponentInParent<UICameraDirector>();// it's ok that this will fail in the edit view
		visibleVia = cameraDirector.visibleVia;
		canvas = (RectTransform)cameraDirector.transform;
	}

	/// <summary>
	/// After dividing by the canvas world size and adding 0.5, a corner at the canvas centre
	/// becomes 0.5, giving 0 to 1 across the canvas.
	/// </summary>
	void ObtainNormalisedRegionCorners(RectTransform region, Matrix4x4 worldToCam){
		region.GetWorldCorners (regionCorners);
		for(int i=0;i<regionCorners.Length;i++){
			regionCorners[i] = worldToCam.MultiplyPoint(regionCorners[i]);
			regionCorners[i].x /= canvas.rect.width * canvas.transform.lossyScale.x;
			regionCorners[i].y /= canvas.rect.height * canvas.transform.lossyScale.y;
			
			regionCorners[i].x += 0.5f;
			regionCorners[i].y += 0.5f;
		}
	}

    void LateUpdate()
    {
        SkewCameraMatrix();
    }

    // Update is called once per frame
    // Alters the cameras projection matrix.
    void Update () {

        SkewCameraMatrix();
	}

    void SkewCameraMatrix()
    {
        Matrix4x4 matrix4;
        Matrix4x4 mainCamMatrix = visibleVia.worldToCameraMatrix;
        ObtainNormalisedRegionCorners(targetScreenRegion, mainCamMatrix);


        // Resetting first stops the skew accumulating frame after frame.
        myCamera.ResetProjectionMatrix();
        matrix4 = myCamera.projectionMatrix;
        if (!debugMode)
        {
            // GetWorldCorners puts bottom-left at 0 and top-right at 2, so the sum is twice the
            // centre: centre 0.5 gives 0, centre 0.75 gives -0.5.
            matrix4[0, 2] = 1.0f - (regionCorners[0].x + regionCorners[2].x);
            matrix4[1, 2] = 1.0f - (regionCorners[0].y + regionCorners[2].y);
        }
        myCamera.projectionMatrix = matrix4;
    }
}
