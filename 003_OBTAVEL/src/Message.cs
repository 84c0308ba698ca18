using UnityEngine;

///<summary>A message class which passes a specific type of 'GameObject[sender]' and 'string[type]' through the event system. </summary>
public struct Message
{
    GameObject sender;
    string type;

    ///<summary> Sends a message to the event system with a type.</summary>
    public Message(string type)
    {
        this.type = type;
        sender = null;
    }

    ///<summary> Sends a message to the event system with a type and sends the sender.</summary>
    public Message(GameObject sender = null, string type = null)
    {
        this.type = type;
        this.sender = sender;
    }

    //Gets the sender from the message
    public GameObject GetSender()
    {
        return sender;
    }

    //Return if the type from a message contains a certain string type.
    public bool Is(string type)
    {
        // Exact, case-sensitive match, not a substring check.
        return this.type == type;
    }
}
