/*
 * Destroys its GameObject once its world y position falls to minY or below.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float minY = -6.4f;
  
    void Start()
    {
		
    }

    void Update()
    {
        if (transform.position.y <= minY)
        {
            Destroy(gameObject);
        }
    }
}
