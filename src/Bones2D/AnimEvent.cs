/*
 * Turns a Unity AnimationEvent into an EventData record and passes it to whoever subscribes to
 * onDragonBoneEvent; with no subscriber nothing is built. The event's string parameter is split on
 * '$' into event name, string parameter and sound, and the int and float parameters are copied
 * across.
 */
using Bones2D;
using UnityEngine;

namespace Bones2D
{
    [System.Serializable]
    public class EventData
    {
        public string eventName;

        public string stringParam;
        public int intParam;
        public float floatParam;
        
        public string sound;
    }

    [DisallowMultipleComponent]
    public class AnimEvent : MonoBehaviour
    {
        public event System.Action<EventData> onDragonBoneEvent;

        //Toon2D事件回调
        public void OnAnimEvent(AnimationEvent evt)
        {
            if (onDragonBoneEvent != null)
            {
                var data = new EventData();

                if (!string.IsNullOrEmpty(evt.stringParameter) && evt.stringParameter.Length > 0)
                {
                    // For example "jump$left$step" gives eventName "jump", stringParam "left" and
                    // sound "step"; missing or empty segments leave those fields null.
                    var arr = evt.stringParameter.Split('$');
                    data.eventName = arr[0];

                    if (arr.Length > 1 && !string.IsNullOrEmpty(arr[1]))
                    {
                        data.stringParam = arr[1];
                    }

                    if (arr.Length > 2 && !string.IsNullOrEmpty(arr[2]))
                    {
                        data.sound = arr[2];
                    }
                }

                data.intParam = evt.intParameter;
                data.floatParam = evt.floatParameter;

                onDragonBoneEvent(data);
            }
        }
    }
}
