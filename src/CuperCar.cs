using UnityEngine;

public class CuperCar : MonoBehaviour
{
    public float speed;

    [HideInInspector]
    public Vector3 TargetPostion;
    // Start is called before the first frame update
    void Start()
    {
        TargetPostion = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Stops within 0.5 units of the target so it does not overshoot back and forth; speed is
        // units per second.
        if (Vector3.Distance(transform.position, TargetPostion) > 0.5f)
        {
            Vector3 direction = (TargetPostion - transform.position).normalized;
            transform.position = transform.position + direction * speed * Time.deltaTime;
        }

    }
}
