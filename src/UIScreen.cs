/*
 * Base class for UI screens. On Start it plays every intro tweener and then calls StartInternal.
 * It forwards Unity's enable and disable callbacks to overridable hooks. StartOutro plays the
 * outro tweeners and calls OutroDone when they end.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreen : MonoBehaviour 
{
	[HideInInspector]
	public UISystem uiSystem;	
	
	// animation
	public List<UITweener> introTransitions = new List<UITweener>();
	public List<UITweener> outroTransitions = new List<UITweener>();
	
	// Use this for initialization
	void Start () 
	{
		foreach(UITweener tweener in introTransitions)
		{
			if (tweener != null)
			{
				tweener.Play(true);
			}
		}
		
		StartInternal();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	protected virtual void OnEnableInternal()
	{
	}

	protected virtual void OnDisableInternal()
	{
	}	
	
	void OnEnable()
	{
		OnEnableInternal();
	}	
	
	void OnDisable()
	{
		OnDisableInternal();
	}
	
	protected virtual void StartInternal()
	{
	}
	
	public virtual void StartOutro()
	{
		if (outroTransitions.Count > 0)
		{
			UITweener longestFade = null;
			float longestFadeTime = -1.0f;
			
			foreach(UITweener tweener in outroTransitions)
			{
				if (tweener != null)
				{
					// Because the test is >=, a tie goes to the later tweener. Only the longest
					// tweener gets the finish callback, so OutroDone fires once. Example: with
					// durations 0.5 and 1.0, the 1.0 tweener calls OutroDone.
					if (tweener.duration >= longestFadeTime)
					{
						longestFadeTime = tweener.duration;
						longestFade = tweener;
					}
						
					tweener.Play(true);
				}
			}
			
			// If every listed tweener is null, no callback is set and OutroDone is not reached.
			if (longestFade != null)
			{
				longestFade.eventReceiver = gameObject;
				longestFade.callWhenFinished = "OutroDone";
			}
		}
		else
		{
			// With no outro tweeners, OutroDone runs at once, inside the StartOutro call.
			OutroDone();
		}
	}
	
	protected virtual void OutroDone()
	{
	}
}
