/*
 * Holds inspector references to hand, weapon and map object arrays and three single objects; its
 * Start and Update do nothing.
 */
using UnityEngine;

public class SettingsLoad : MonoBehaviour
{
    [Header("Hands")]
    public GameObject[] Hands;

    [Header("Wep")]
    public GameObject[] Wep;

    [Header("Map")]
    public GameObject[] Maps;

    [Space(10)]
    [Header("Objects")]
    public GameObject Wep_Object;
    public GameObject Map_Object;
    public GameObject Hand_object;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
