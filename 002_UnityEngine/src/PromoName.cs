/*
 * Shows the translated app name on the UILabel with "1945" removed.
 */
using UnityEngine;

public class PromoName : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<UILabel>().text = TextManager.translate["app_name"].Replace("1945", string.Empty);
    }
}
