using UnityEngine;

#region Events

///<summary> Sends information through a message class. </summary>
public class CustomEvent : UnityEngine.Events.UnityEvent<Message> { }

#endregion
