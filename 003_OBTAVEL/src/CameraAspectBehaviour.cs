/*
 * Sorts the main camera's aspect ratio into one of four buckets and moves registered GR_Alignment
 * objects by offsets set per bucket in the Inspector. Objects enter a left or right list through
 * AddNapkin. AspectReposition then applies the bucket's offsets to every listed object, and
 * AspectRepositionOne applies the same rules to a single item. Each of the three classifying
 * methods also writes the static Aspect field. In the 4:3 bucket, items are also scaled to 0.9 on
 * every axis.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraAspectBehaviour : MonoBehaviour {

	/// <summary>
	/// These lists are created in Awake, so AddNapkin must not run before this component's Awake or
	/// it hits a null list.
	/// </summary>
	private List<GR_Alignment> LeftNapkins;
	private List<GR_Alignment> RightNapkins;

	[Header("for 16:10")]
	public Vector2 rightOffsets16t10;
	public Vector2 leftOffsets16t10;
	[Header("for 16:9")]
	public Vector2 rightOffsets16t9;
	public Vector2 leftOffsets16t9;
	[Header("for 4:3")]
	public Vector2 rightOffsets4t3;
	public Vector2 leftOffsets4t3;

	/// <summary>
	/// Stays wide until GetAspect or one of the reposition methods runs and overwrites it.
	/// </summary>
	public static  Aspects Aspect = Aspects.wide;
	/// <summary>
	/// Set in Awake, so with several instances it holds whichever one woke last.
	/// </summary>
	public static CameraAspectBehaviour Instance;

	void Awake () 
	{
		Instance = this;

		LeftNapkins = new List<GR_Alignment> ();
		RightNapkins = new List<GR_Alignment> ();
	}



	public void AddNapkin(GR_Alignment napkin, bool isRight)
	{
		if (isRight) 
		{
			RightNapkins.Add (napkin);
		} 
		else 
		{
			LeftNapkins.Add (napkin);    
		}
	}

    /// <summary>
    /// =1.777777777(16:9)=1.777777777(wide - 177)
    /// =1.333333333(4:3) =1.333333333(iPad - 133) 
    /// =1.6(16:10)       =1.6(t1610 - 160)
    /// </summary>
	public Aspects GetAspect()
	{
		// The cast truncates the ratio times 100. 16:9 gives 177.77, stored as 177; 4:3 gives 133;
		// 16:10 gives 160. The buckets are 171–179, 130–140 and 159–170, and the ranges do not
		// overlap. A product just under 160 truncates to 159 and still lands in 16:10, while 18:9
		// (200) falls to other.
		int aspect = (int)(Camera.main.aspect * 100);

		if (aspect == 177 || (aspect < 180 && aspect > 170)) {
			Aspect = Aspects.wide;
		} 
		else if (aspect == 133 || (aspect <= 140 && aspect >= 130)) {
			Aspect = Aspects.iPad;
		}
		else if (aspect == 160 || (aspect <= 170 && aspect >= 159)) {
			Aspect = Aspects.t1610;
		} 
		else {
			Aspect = Aspects.other;
		}

		return Aspect;
	}


    /// <summary>
    /// =1.777777777(16:9)=1.777777777(wide - 177)
    /// =1.333333333(4:3) =1.333333333(iPad - 133) 
    /// =1.6(16:10)       =1.6(t1610 - 160)
    /// </summary>
	public void AspectReposition()
	{
		// Uses the same bucket rules as GetAspect, so a change to a threshold must be made in all
		// three methods.
		int aspect = (int)(Camera.main.aspect * 100);

		if (aspect == 177 || (aspect < 180 && aspect > 170)) {
			Aspect = Aspects.wide;
			Reposition (LeftNapkins, leftOffsets16t9);
			Reposition (RightNapkins, rightOffsets16t9);
		} 
		else if (aspect == 133 || (aspect <= 140 && aspect >= 130)) {
			Aspect = Aspects.iPad;
			// Scale is set to an absolute 0.9, not multiplied, so repeated calls do not shrink
			// items further.
			Rescaling (LeftNapkins, 0.9f);
			Rescaling (RightNapkins, 0.9f);
			Reposition (LeftNapkins, leftOffsets4t3);
			Reposition (RightNapkins, rightOffsets4t3);
		}
		else if (aspect == 160 || (aspect <= 170 && aspect >= 159)) {
			Aspect = Aspects.t1610;
			Reposition (LeftNapkins, leftOffsets16t10);
			Reposition (RightNapkins, rightOffsets16t10);
		} 
		else {
			Aspect = Aspects.other;
			// Offsets go back to zero, but localScale is left as it is, so an item scaled to 0.9
			// earlier keeps that scale.
			Reposition (LeftNapkins, Vector2.zero);
			Reposition (RightNapkins, Vector2.zero);
		}
	}

    /// <summary>
    /// =1.777777777(16:9)=1.777777777(wide - 177)
    /// =1.333333333(4:3) =1.333333333(iPad - 133) 
    /// =1.6(16:10)       =1.6(t1610 - 160)
    /// </summary>
    public void AspectRepositionOne(GR_Alignment item, bool isRight)
    {
        // Single-item form of AspectReposition. Here the 4:3 case applies the offsets before the
        // scale. The two steps touch different properties, so the order makes no difference.
        int aspect = (int)(Camera.main.aspect * 100);

        if (aspect == 177 || (aspect < 180 && aspect > 170))
        {
            Aspect = Aspects.wide;
            if (isRight)
            {
                RepositionOne(item, rightOffsets16t9);
            }
            else
            {
                RepositionOne(item, leftOffsets16t9);
            }
        }
        else if (aspect == 133 || (aspect <= 140 && aspect >= 130))
        {
            Aspect = Aspects.iPad;
            if (isRight)
            {
                RepositionOne(item, rightOffsets4t3);
                RescalingOne(item, 0.9f);
            }
            else
            {
                RepositionOne(item, leftOffsets4t3);
                RescalingOne(item, 0.9f);
            }
        }
        else if (aspect == 160 || (aspect <= 170 && aspect >= 159))
        {
            Aspect = Aspects.t1610;
            if (isRight)
            {
                RepositionOne(item, rightOffsets16t10);
            }
            else
            {
                RepositionOne(item, leftOffsets16t10);
            }
        }
        else
        {
            Aspect = Aspects.other;
            if (isRight)
            {
                RepositionOne(item, Vector2.zero);
            }
            else
            {
                RepositionOne(item, Vector2.zero);
            }
        }
    }

	private void Reposition(List<GR_Alignment> items, Vector2 offset)
	{
		foreach (var item in items) {
			item.SetOffsets (offset.x, offset.y);
		}
	}

	private void Rescaling(List<GR_Alignment> items, float value)
	{
		// Vector3 is a struct, so each assignment to localScale stores its own copy and reusing
		// one variable across items is harmless.
		var newScale = new Vector3();
		foreach (var item in items) {
			newScale.Set (value, value, value);
			item.transform.localScale = newScale;
		}
	}

    private void RepositionOne(GR_Alignment item, Vector2 offset)
    {
        item.SetOffsets(offset.x, offset.y);
    }

    private void RescalingOne(GR_Alignment item, float value)
    {
        var newScale = new Vector3();

        newScale.Set(value, value, value);
        item.transform.localScale = newScale;
    }
}
