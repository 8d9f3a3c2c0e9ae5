/*
 * Scrolls a textured background piece sideways and keeps the view covered by cloning itself ahead,
 * with its texture taken from maps at the CurrentWorld pref, which the shop's use button writes.
 * When the Slah-tagged object comes within 50 units, the piece spawns one copy 300 units to the
 * right. Once that object is more than 155 units away after the spawn, the piece schedules its own
 * removal.
 */
using UnityEngine;

public class BackgroundManger : MonoBehaviour
{
    public float speed = -5f;

    public Texture S;

    private Transform slah;

    private bool SpawnedNext;

    private bool OneTime;

    private MeshRenderer r;

    public Texture[] maps;


    private void Awake()
    {
        r = GetComponent<MeshRenderer>();
    }
    void Start()
    {
        SpawnedNext = false;
        OneTime = true;
        slah = GameObject.FindGameObjectWithTag("Slah").transform;
        S = maps[PlayerPrefs.GetInt("CurrentWorld")];
        r.material.mainTexture = S;
    }


    void Update()
    {
        // With the default speed of -5 the piece moves 5 units per second toward negative x.
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        SpawnNextOrRemove();
    }

    void SpawnNextOrRemove()
    {
        // The clone runs its own Start, which resets its flags so it can spawn the following
        // piece.
        if (Vector3.Distance(slah.position, transform.position) < 50f &&  OneTime)
        {
            Vector3 target = transform.position + Vector3.right * 300;
            Instantiate(gameObject, target, Quaternion.identity);
            SpawnedNext = true;
            OneTime = false;
        }

        if (Vector3.Distance(slah.position, transform.position) > 155f && SpawnedNext)
        {
            Destroy(gameObject, 5f);
            OneTime = false;
        }
    }
}
