/*
 * Forwards NGUI press and drag events on this object to the ViewCredit on CreditsPanel: a press
 * sets its isPress flag, and each drag passes only the vertical delta to MoveDelta.
 */
using UnityEngine;

public class CreditDrag : MonoBehaviour
{    
    public GameObject CreditsPanel;

    void OnPress(bool pressed)
    {
        if (enabled && NGUITools.GetActive(gameObject) && CreditsPanel != null)
        {
            CreditsPanel.GetComponent<ViewCredit>().isPress = pressed;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && NGUITools.GetActive(gameObject) && CreditsPanel != null)
        {
            CreditsPanel.GetComponent<ViewCredit>().MoveDelta(delta.y);
       }
    }
}
