/*
 * Event-trigger handler that casts its event data to pointer data and looks up the RectTransform
 * of the object under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIDebug : MonoBehaviour
{
    public void OnClick (BaseEventData data)
    {
        PointerEventData pData = (PointerEventData)data;
        GameObject clickObject = pData.pointerEnter;

        // Image/Text コンポーネントのついている GameObject に対して
        // EventTrigger がついている
        RectTransform rTransform = clickObject.GetComponent<RectTransform>();
    }
}
