using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Event hub; only the first instance to wake is used, and later ones stay unused without being
/// destroyed.
/// </summary>
public class EventManager : MonoBehaviour
{
    static EventManager instance = null;
    private readonly Dictionary<MyEventType, CustomEvent> eventDictionary = new Dictionary<MyEventType, CustomEvent>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    static private EventManager Instance
    {
        get { return instance; }
    }

    //Adds a listener through Event manager class
    public static void AddListener(MyEventType type, UnityAction<Message> listener)
    {
        // Before any EventManager has woken, calls are ignored silently, so listeners added that
        // early are lost.
        if (Instance == null)
        {
            return;
        }
        CustomEvent specificEvent = null;
        if (!Instance.eventDictionary.TryGetValue(type, out specificEvent))
        {
            // Each event type gets its own UnityEvent, created on first subscription.
            specificEvent = new CustomEvent();
            Instance.eventDictionary.Add(type, specificEvent);
        }
        specificEvent.AddListener(listener);
    }

    //removes a listener through Event manager class
    public static void RemoveListener(MyEventType type, UnityAction<Message> listener)
    {
        if (Instance == null)
        {
            return;
        }
        CustomEvent specificEvent = null;
        if (Instance.eventDictionary.TryGetValue(type, out specificEvent))
        {
            specificEvent.RemoveListener(listener);
        }
    }

    //Invokes (Starts) an event with no message
    public static void TriggerEvent(MyEventType type)
    {
        TriggerEvent(type, default(Message));
    }

    //Invokes (Starts) an event through Event Manager class
    public static void TriggerEvent(MyEventType type, Message msg)
    {
        if (Instance == null)
        {
            return;
        }
        CustomEvent specificEvent = null;
        // Types with no listeners ever added are skipped quietly.
        if (Instance.eventDictionary.TryGetValue(type, out specificEvent))
        {
            specificEvent.Invoke(msg);
        }
    }
}
