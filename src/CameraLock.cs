/*
 * Crops this object's camera viewport each frame so its top-left corner follows TopLeftLock, as
 * seen through the ComicCamera singleton's camera and shifted by BaseOffset in viewport units. The
 * projection is then rescaled so the picture keeps its normal size and slides with the viewport
 * rather than being squashed.
 */
using UnityEngine;

public class CameraLock : MonoBehaviour
{
    public Transform TopLeftLock;
    public Vector2 BaseOffset = Vector2.zero;

    [System.NonSerialized]
    [HideInInspector]
    public Camera ComicCamera;

	void LateUpdate () 
    {
        UpdateCameraLock();
	}

    void UpdateCameraLock()
    {
        // The first frame that finds the singleton only stores its camera and returns, so cropping
        // starts on the next frame.
        if (ComicCamera == null)
        {
            if(InstancedMonoBehaviour<ComicCamera>.Instance)
            ComicCamera = InstancedMonoBehaviour<ComicCamera>.Instance.camera;
            return;
        }

        if (TopLeftLock == null || !camera.enabled)
            return;

        Vector3 topLeftVPPos = ComicCamera.WorldToViewportPoint(TopLeftLock.position) + new Vector3(BaseOffset.x, BaseOffset.y, 0);

        Vector2 delta = new Vector2();
        delta.y = 1 - topLeftVPPos.y;
        delta.x = 0 - topLeftVPPos.x;

        Rect r = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        Vector2 p = new Vector2(1, 1);

        // Example: a lock at viewport (0.25, 0.75) gives delta (-0.25, 0.25) and a rect of (0.25,
        // 0, 0.75, 0.75), whose top-left corner sits at the lock.
        if (delta.y >= 0)
        {
            r.height = 1 - delta.y;
            p.y = +1;
        }
        else
        {
            r.y = -delta.y;
            r.height = 1 + (delta.y);
            p.y = -1;
        }
        if (delta.x >= 0)
        {
            r.width = 1 - delta.x;
            p.x = +1;
        }
        else
        {
            r.x = -delta.x;
            r.width = 1 + delta.x;
            p.x = -1;
        }

        // A zero size would divide by zero in the matrix below.
        if (r.width == 0)
            r.width = 0.001f;
        if (r.height == 0)
            r.height = 0.001f;

        // Restoring the full rect and the default projection gives a base matrix m that does not
        // carry the previous frame's scaling, so the change does not stack up frame after frame.
        camera.rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
        camera.ResetProjectionMatrix();
        Matrix4x4 m = camera.projectionMatrix;
        camera.rect = r;
        // Scaling by 1/width and 1/height undoes the viewport shrink. The shift keeps the image
        // edge on the side p names (+1 right or top, -1 left or bottom) on the rect's matching
        // edge. For width 0.75 and p.x -1: scale 1.333, shift +0.333, and NDC -1 stays at -1.
        Matrix4x4 m2 = Matrix4x4.TRS(new Vector3(p.x * ((-1 / (r.width) + 1)), p.y * ((-1 / (r.height) + 1)), 0.0f), Quaternion.identity, new Vector3(1 / r.width, 1 / r.height, 1.0f));
        camera.projectionMatrix = m2 * m;
    }
}
