/*
 * Open_Url passes the inspector-set Url string to Application.OpenURL.
 */
using UnityEngine;

public class OpenUrl : MonoBehaviour
{
    public string Url;
    public void Open_Url()
    {
        Application.OpenURL(Url);
    }
}
