/*
 * Reacts when a wep-tagged object hits this target. It spawns coins, adds 100 to the GameManger
 * score, shows a hit effect and a short hit animation, sends its CuperCar to a new random x and
 * destroys the thrown object. The GameManger is found through the Manger-tagged object at start,
 * and the CuperCar through cuperCar_Object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cuperScript : MonoBehaviour
{
    private Animator anim;
    public GameObject Coin;
    public int coinsNumber = 1;
    public Vector2 MinMaxDistans;


    public GameObject cuperCar_Object;

    private CuperCar CC;

    private GameManger GM;

    [Header("Effects")]
    public GameObject Effect;
    public Vector3 Effect_Offset;

    [Header("Sound")]
    public AudioClip anfgarSound;
    AudioSource AS;


    // Use this for initialization
    void Start()
    {
        AS = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
        CC = cuperCar_Object.GetComponent<CuperCar>();
        GM = GameObject.FindGameObjectWithTag("Manger").GetComponent<GameManger>();

        // A 2xCoins pref of 0 yields two coins per hit and overrides the inspector value; any
        // other value yields one.
        if (PlayerPrefs.GetInt("2xCoins") == 0)
        {
            coinsNumber = 2;
        }
        else
        {
            coinsNumber = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "wep")
        {
            makeCoins();
            GM.Score += 100;
            Instantiate(Effect, transform.position + Effect_Offset, transform.rotation);
            StartCoroutine(playAnimation());
            // Only x of the car's target changes, to a value between MinMaxDistans.x and
            // MinMaxDistans.y; CuperCar then drives toward it.
            CC.TargetPostion.x = Random.Range(MinMaxDistans.x, MinMaxDistans.y);
            print(CC.TargetPostion.x);
            Destroy(other.gameObject);

            if (PlayerPrefs.GetInt("Sound") == 0)
            {
                AS.clip = anfgarSound;
                AS.Play();
            }
        }
    }

    void makeCoins()
    {
        for(int i = 0; i < coinsNumber; i ++)
        {
            Instantiate(Coin, transform.position, Quaternion.identity);
        }

    }

    IEnumerator playAnimation()
    {
        // Hit stays true for 0.25 seconds, then resets to false.
        anim.SetBool("Hit", true);

        yield return new WaitForSeconds(0.25f);
        anim.SetBool("Hit", false);
    }
}
