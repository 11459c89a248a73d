/*
 * Shows the panel while the pointer is over this UI object and hides it when the pointer leaves;
 * panel must be assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class EnergyMouseOver : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject panel;
    
    public void OnPointerEnter(PointerEventData eventData)
    {
        panel.SetActive(true);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        panel.SetActive(false);
    }
    


}
