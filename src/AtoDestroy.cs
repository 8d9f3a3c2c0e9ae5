/*
 * Each frame, schedules its own GameObject for destruction DestroyTime seconds later.
 */
using UnityEngine;

public class AtoDestroy : MonoBehaviour
{
    public float DestroyTime;

    void Update()
    {
        Destroy(gameObject, DestroyTime);
    }
}
