using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup manager of the menus' canvas; the popups are its children, shown on request
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public Text popUpHeadingText;
    public Text popUpMessageText;

    /// <summary>
    /// Method which shows the message popup with the heading and message texts
    /// </summary>
    public void DisplayPopUp()
    {
        transform.Find("MessagePopUp").gameObject.SetActive(true);
    }

    /// <summary>
    /// Method which shows the quit popup, opened by the Android back key
    /// </summary>
    public void displayApplicationQuitPopup()
    {
        transform.Find("QuitPopUp").gameObject.SetActive(true);
    }
}
