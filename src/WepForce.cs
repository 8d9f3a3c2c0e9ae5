using UnityEngine;

public class WepForce : MonoBehaviour
{
    [SerializeField]
    bool Rotit;
    public float RotSpeed;
    Rigidbody2D rig;
    public float minY = -6.4f;


    void Awake()
    {
        rig = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Rotit)
        {
            transform.Rotate(Vector3.forward * RotSpeed);
        }

        if (transform.position.y <= minY)
        {
            Destroy(gameObject);
        }
    }


    public void GO(Vector3 dir, float Force)
    {
        // z is dropped; the length of dir still scales the push.
        Vector2 dir2D = new Vector2(dir.x, dir.y);
        // A dir of (1,0) with Force 2 pushes with (100,0).
        rig.AddForce(dir2D * 50*Force);
    }
}
