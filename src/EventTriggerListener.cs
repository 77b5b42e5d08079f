using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns pointer-down on its object into the OnDown callback.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler
{
    public System.Action<GameObject, PointerEventData> OnDown;

    /// <summary>
    /// The listener on go, added if it has none.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (OnDown != null)
        {
            OnDown(gameObject, eventData);
        }
    }
}
