/*
 * Runs a shop that pages through one of three item lists, buys items with the Money pref and
 * records the chosen weapon or world. Each item's remaining price is kept in PlayerPrefs under its
 * Name, and a price of 0 means owned. Start seeds those prefs from the inspector prices on the
 * first run and otherwise reloads them. Each frame Update clamps the page index, shows the item
 * image, picks the Buy or Use button and refreshes the money label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// price is the inspector list price; CurrentPrice is what is still owed, copied from the pref
/// named by Name.
/// </summary>
[System.Serializable]
public class Iteam
{
    public string Name;
    public Sprite photo;
    public int price;
    public int CurrentPrice;
}
public class Shop : MonoBehaviour
{
    
    public Text moneyText;

    public Image IteamImage;

    public GameObject BuyButton;
    public GameObject UseButton;

    [Header("ITEAMS")]
    public Iteam[] Wep_Iteams;

    public Iteam[] world_Iteams;

    public Iteam[] other_Iteams;

        /// <summary>
        /// Page index into CurrentItems; the buttons move it freely and ShowIteam clamps it into
        /// range the next frame.
        /// </summary>
        int currentIteamNumber;

    Iteam[] CurrentItems;
    int currentList; //0 = Wep , 1 world, 2 = other
    void Awake()
    {
       
    }
    void Start()
    {
    
        if(PlayerPrefs.GetInt("FirstTime") == 0)
        {
            GetPriceForFirstTime();
            PlayerPrefs.SetInt("FirstTime", 1);
			print("first Time");
        }
        else
        {
            LoadPrice();
			print("Load");
        }

        CurrentItems = Wep_Iteams;
    }

    // Update is called once per frame
    void Update()
    {
        // ShowIteam must run before ViewButtonORuse, since it clamps the index that
        // ViewButtonORuse reads after a list switch or page change.
        ShowIteam(CurrentItems);
        ViewButtonORuse();
        moneyText.text = PlayerPrefs.GetInt("Money").ToString();

     
       
    }

    void ShowIteam(Iteam[] ITEAM)
    {
        currentIteamNumber = Mathf.Clamp(currentIteamNumber, 0 , ITEAM.Length - 1);
        IteamImage.sprite = ITEAM[currentIteamNumber].photo;
    }

    public void NextOneIteam()
    {
        currentIteamNumber += 1;
    }

    public void PreviewOneIteam()
    {
        currentIteamNumber += -1;
    }

    public void ViewButtonORuse()
    {
        if(CurrentItems[currentIteamNumber].CurrentPrice == 0)
        {
            BuyButton.SetActive(false);
            UseButton.SetActive(true);
            // Use is greyed out when this item is already the selected weapon or world; items in
            // the other list have no selection, so their Use stays clickable.
            if(currentList == 0 && PlayerPrefs.GetInt("CurrentWep") == currentIteamNumber)
            {
                UseButton.GetComponent<Button>().interactable = false;
            }
            else if(currentList == 1 && PlayerPrefs.GetInt("CurrentWorld") == currentIteamNumber)
            {
                UseButton.GetComponent<Button>().interactable = false;
            }
            else
            {
                UseButton.GetComponent<Button>().interactable = true;
            }

        }
        else
        {
            BuyButton.SetActive(true);
            UseButton.SetActive(false);
        }
    }

    public void Select_WEP_Iteams()
    {
        CurrentItems = Wep_Iteams;
        currentList = 0;
    }
    public void Select_World_Iteams()
    {
        CurrentItems = world_Iteams;
        currentList = 1;
    }
    public void Select_other_Iteams()
    {
        CurrentItems = other_Iteams;
        currentList = 2;
    }

    void GetPriceForFirstTime()
    {
        // Names must be unique across all three lists, since they share one pref key space.
        foreach (Iteam m in Wep_Iteams) {
            m.CurrentPrice = m.price;
            PlayerPrefs.SetInt(m.Name, m.CurrentPrice);
        }

        foreach (Iteam m in world_Iteams) {
            m.CurrentPrice = m.price;
            PlayerPrefs.SetInt(m.Name, m.CurrentPrice);
        }

        foreach (Iteam m in other_Iteams){
            m.CurrentPrice = m.price;
            PlayerPrefs.SetInt(m.Name, m.CurrentPrice);            
        }
    }
    void LoadPrice()
    {
        foreach (Iteam m in Wep_Iteams)
        {
            m.CurrentPrice = PlayerPrefs.GetInt(m.Name);
        }

        foreach (Iteam m in world_Iteams)
        {
            m.CurrentPrice = PlayerPrefs.GetInt(m.Name);
        }

        foreach (Iteam m in other_Iteams)
        {
            m.CurrentPrice = PlayerPrefs.GetInt(m.Name);
        }
    }

    public void BuyIt()
    {
        // A purchase needs money strictly above the price: 100 buys an 80 item and leaves 20,
        // while exactly 80 buys nothing.
        if(PlayerPrefs.GetInt("Money") > CurrentItems[currentIteamNumber].CurrentPrice)
        {
            PlayerPrefs.SetInt("Money",PlayerPrefs.GetInt("Money") - CurrentItems[currentIteamNumber].CurrentPrice);
            PlayerPrefs.SetInt(CurrentItems[currentIteamNumber].Name, 0);
        }
        // Reloading sets the bought item's CurrentPrice to 0, so the next frame shows Use instead
        // of Buy.
        LoadPrice();
    }

    public void useThisIteam()
    {
        // The other list has no selection pref, so Use writes nothing there.
        if(currentList == 0)
        {
            PlayerPrefs.SetInt("CurrentWep", currentIteamNumber);
        }
        else if(currentList == 1)
        {
            PlayerPrefs.SetInt("CurrentWorld", currentIteamNumber);
        }
    }
}
