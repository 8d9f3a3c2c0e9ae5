/*
 * Aims and throws the player's weapon. While the mouse button or a touch is held, it rotates the
 * hand by vertical input and charges Force; on release it spawns the WEP prefab and passes
 * direction and force to its WepForce component. Update picks touch or mouse input by
 * mobileControle, then clamps the shown rotation and Force and updates the power bar. Start
 * selects the hand sprite and weapon prefab by the CurrentWep pref.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllWep : MonoBehaviour
{
    [Header("GameObjects")]
    public Transform InstatiotPos;
    public GameObject WEP;

    public GameObject BackGround;

    [Header("Setting")]
    public bool mobileControle;
    public Image forceArrow;
    float Force;

    float Angle;

    public float fullSpeed = 7f;
    public float smooth = 0.12f;

    
	
	public Vector2 MinMaxAngle = new Vector2 (-35, 85);
	public Vector2 MinMaxPower = new Vector2 (0, 20);

    //SHOP THINGS
    public Sprite[] Hands;

    public GameObject[] WEPONES;

    // Use this for initialization
    void Start()
    {
        // Hands and WEPONES share the CurrentWep index, which the shop sets from a position in its
        // weapon list, so all three lists must keep the same order.
        gameObject.GetComponent<SpriteRenderer>().sprite = Hands[PlayerPrefs.GetInt("CurrentWep")];
        WEP = WEPONES[PlayerPrefs.GetInt("CurrentWep")];
    }

    // Update is called once per frame
    void Update()
    {
       if(mobileControle)
        {
            MobileController();
        }
       else
        {
            MouseControll();
        }

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, Mathf.Clamp(Angle, MinMaxAngle.x, MinMaxAngle.y));

        Force = Mathf.Clamp(Force, MinMaxPower.x, MinMaxPower.y);
        // Bar fill is the share of maximum power: Force 10 with a max of 20 fills half, and at 7
        // per second charging reaches the cap in about 2.9 seconds.
        forceArrow.fillAmount = Force / MinMaxPower.y;
    }

    void MobileController()
    {
        if (Input.touchCount < 1)
            return;

        Touch touch1 = Input.GetTouch(0);

        // Force charges every frame a touch exists, whatever its phase.
        Force += Time.deltaTime * fullSpeed;
       
        if (touch1.phase == TouchPhase.Moved)
        { 
            Angle += touch1.deltaPosition.y * smooth *0.1f;
            transform.rotation = Quaternion.AngleAxis(Angle, Vector3.forward);
        }

        else if(touch1.phase ==TouchPhase.Ended)
        {
            ThrowObject();
        }
    }
    void MouseControll()
    {
        if (Input.GetMouseButton(0))
        {
            Angle += Input.GetAxis("Mouse Y") * smooth;
            transform.rotation = Quaternion.AngleAxis(Angle, Vector3.forward);
            Force += Time.deltaTime * fullSpeed;
        }

        else if (Input.GetMouseButtonUp(0))
        {
            ThrowObject();
        }
    }

    void ThrowObject()
    {
        print("!!");
        GameObject Go = Instantiate(WEP, InstatiotPos.position, Quaternion.identity);

        // Direction runs from the hand's pivot to the spawn point, so it follows the hand's
        // current rotation.
        Vector3 Direction = (InstatiotPos.position - transform.position).normalized;

        Go.GetComponent<WepForce>().GO(Direction, Force);
        // Resetting here makes each throw start charging from zero.
        Force = 0f;
    }
}
