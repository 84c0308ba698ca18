/*
 * Four event identifiers; EVENT_ON_PANELSYMBOL_SHOW is zero and EVENT_ON_DONE is three.
 */
using UnityEngine;

public enum MyEventType
{
    EVENT_ON_PANELSYMBOL_SHOW,
    EVENT_ON_PANELSYMBOL_HIDE,
	EVENT_ON_ANIM_DISABLE,
	EVENT_ON_DONE,
}
