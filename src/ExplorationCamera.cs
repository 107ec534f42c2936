/*
 * Exploration camera. Holding the right mouse button pans and turns it sideways within ±LimitX of
 * where it started. A left click fires a ray and triggers any TriggerBase it hits. Input is
 * ignored while the camera is off, while its viewport rect is outside the 0–1 range, or while a
 * dialog is shown.
 */
using UnityEngine;

public class ExplorationCamera : MonoBehaviour
{
    public float PanSpeed;
    float oldmX;
    float oldmY;

    public float LimitX;
    public float LimitY;

    /// <summary>
    /// Bounds are fixed in Start around the starting position, so any move made before Start shifts
    /// them.
    /// </summary>
    float minX, maxX;
    float minY, maxY;

    void Start()
    {
        minX = transform.position.x - LimitX;
        maxX = transform.position.x + LimitX;
        minY = transform.position.y - LimitY;
        maxY = transform.position.y + LimitY;
    }

	// Update is called once per frame
 	void Update ()
    {
        if (!camera.enabled)
            return;
        if (camera.rect.height < 0 || camera.rect.height > 1 || camera.rect.width < 0 || camera.rect.width > 1)
            return;

        if (DialogSystem.Instance != null && DialogSystem.Instance.IsShown)
            return;

        // Mouse movement since the last frame that reached the end of Update, in pixels.
        float diffX = Input.mousePosition.x - oldmX;
        float diffY = Input.mousePosition.y - oldmY;


        if (Input.GetMouseButton(1))
        {
            Vector3 newPos = this.transform.position + (new Vector3(-diffX, -diffY, 0) * Time.deltaTime);

            // Only x is checked against the bounds. For example, a 10 pixel drag to the right at
            // deltaTime 0.02 moves x by -0.2 and is refused if that leaves [minX, maxX].
            if (newPos.x >= minX && newPos.x <= maxX)
            {
                this.transform.position -= new Vector3(diffX, 0, 0) * Time.deltaTime;
                this.transform.RotateAround(Vector3.up, diffX * 0.002f);
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 100, Color.red, 2);
            RaycastHit hit;
            // Rays reach 100 units, and only the first collider hit is checked for a TriggerBase.
            if (Physics.Raycast(ray, out hit, 100))
            {
                TriggerBase trigger = hit.collider.gameObject.GetComponent<TriggerBase>();
                if (trigger != null)
                {
                    trigger.Trigger();
                }
            }
        }

        // Saved last, so the next frame's difference is taken against this frame's position.
        oldmY = Input.mousePosition.y;
        oldmX = Input.mousePosition.x;
    }
}
