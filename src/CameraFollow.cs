/*
 * Keeps an orthographic camera framing two cars: each frame it centers on their midpoint with z
 * flattened and y scaled to 7.5 percent, adds offset, and zooms with their distance.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float ViewOffset;
    public float Y_offset;
    public Vector3 offset;

    public Transform Car1;
    public Transform Car2;

    private Camera C;
    // Use this for initialization
    void Start()
    {
        C = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        float dist = Vector3.Distance(Car1.position, Car2.position);

        // Zoom grows linearly with separation: cars 20 apart with ViewOffset 0.5 give size 10.
        C.orthographicSize = (dist * ViewOffset);

        Vector3 target = (Car1.position + Car2.position) / 2;
        target.z = 0;
        target.y = target.y * 0.075f;
        transform.position = target + offset;

    }
}
