/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIManager : MonoBehaviour
{
}
