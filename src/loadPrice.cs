using UnityEngine;

public class loadPrice : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void GetPrice(Iteam iteam)
    {
        // Reads the saved price under the item's name; a missing key reads 0, which the shop
        // treats as owned.
        iteam.CurrentPrice = PlayerPrefs.GetInt(iteam.Name);
    }
}
