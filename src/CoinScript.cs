/*
 * Moves a spawned coin either on a wobbling upward drift or toward the Slah-tagged object, and
 * pays out when it arrives. Homing starts at once when the Coins_Megnatis pref is 0, otherwise
 * after a collision with a wep-tagged object. Within 0.5 units it plays CoinSound, adds 50 to the
 * Money pref and destroys itself.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour
{
    public float G;
    public float upSpeed = 1.0f;
    public float rightSpeed = 2.0f;

    public bool GoToSlah;
    private GameObject Slah;

    private AudioSource AS;
    public AudioClip CoinSound;
    // Use this for initialization
    void Start()
    {
        AS = GetComponent<AudioSource>();
        Slah = GameObject.FindGameObjectWithTag("Slah");
        if (PlayerPrefs.GetInt("Coins_Megnatis") == 0)
        {
            GoToSlah = true;
        }
        else
        {
            GoToSlah = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GoToSlah)
        {
            MoveToSlah();
        }
        else
        {
            NormalMove();
        }
    }

    void NormalMove()
    {
        // x swings between -rightSpeed and +rightSpeed with a sine of time scaled by G; y climbs
        // upSpeed units per second.
        Vector2 norFlight = new Vector2(Mathf.Sin(Time.time * G) * (rightSpeed), (upSpeed * Time.deltaTime));
        transform.Translate(norFlight);
    }


    void MoveToSlah()
    {
        Vector3 direction = Slah.transform.position - transform.position;
        // Each frame covers 3.5 times deltaTime of the remaining gap, so the coin slows as it
        // nears: 10 units away at deltaTime 0.02 it moves 0.7.
        transform.Translate(direction * Time.deltaTime* 3.5f);

        if(Vector3.Distance(Slah.transform.position, transform.position) <= 0.5f)
        {
            print("100 Money");
            AS.clip = CoinSound;
            // PlayClipAtPoint plays from a temporary object, so the sound outlives the Destroy
            // below.
            AudioSource.PlayClipAtPoint(AS.clip, transform.position);
			PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money") + 50);
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "wep") {
            GoToSlah = true;
        }
    }
}
