/*
 * Lets the player drag, pinch-scale and twist the attached object with touches, and records the
 * net change in the public adjustment fields. Update works as a small state machine. With no
 * gesture active, one touch starts a pan and two touches start a pinch. A gesture lasts only while
 * the touch count stays the same and ends on the first frame the count changes. While
 * AdjustmentsEnabled is false nothing happens. ResetAdjustments clears the recorded values and the
 * gesture state but does not move the transform back.
 */
using UnityEngine;

public class MultiTouchAdjuster : MonoBehaviour 
{
	public float m_fScaleAdjust;
	public float m_fAngleAdjust;
	public Vector3 m_vOffset;
	
	private float fStartLength;
	private Vector3 vStartObjScale;
	
	private float fPrevAngle;
	
	private bool bTouchActive;
	private bool bPinchActive;
	
	public bool AdjustmentsEnabled = false;
	
	private Vector3 vLastPanPos;
	
	private float GetDistanceBetweenTwoTouches()
	{
		Vector2 vTouchPos0 = Input.GetTouch(0).position;		
		Vector2 vTouchPos1 = Input.GetTouch(1).position;
		
		Vector2 length = vTouchPos0 - vTouchPos1;
		
		return length.magnitude;
	}
	
	private float GetAngleBetweenTwoTouches()
	{
		Vector2 vTouchPos0 = Input.GetTouch(0).position;		
		Vector2 vTouchPos1 = Input.GetTouch(1).position;
		
		float x = vTouchPos0.x - vTouchPos1.x;
		float y = vTouchPos0.y - vTouchPos1.y;
        // Atan2 gets (x, y) rather than (y, x), so the angle is measured clockwise from the
        // vertical axis. Update negates each frame's difference to turn it back into the usual
        // counter-clockwise rotation.
        float angle = Mathf.Atan2(x, y);	
		
		return angle;
	}
	
	private Vector3 GetTouchWorldPos(int nTouch)
	{
		Vector2 vTouchPos0 = Input.GetTouch(nTouch).position;
		Vector3 vTemp = new Vector3(vTouchPos0.x, vTouchPos0.y, 0.0f);
		Vector3 vRet = UICamera.currentCamera.ScreenToWorldPoint(vTemp);
			
		// Forcing z to 0 means that adding pan deltas never moves the object in depth.
		vRet.z = 0.0f;
		return vRet;
	}
	
	private bool TouchDidMove(Touch touch)
	{
		// A touch counts as moved only if its per-frame delta is at least 2 pixels (squared length
		// 4). Smaller jitter leaves the object alone.
		return touch.deltaPosition.SqrMagnitude() >= 4;
	}
	
	public void ResetAdjustments()
	{
		m_fScaleAdjust = 1.0f;
		m_fAngleAdjust = 0.0f;
		m_vOffset = new Vector3(0,0,0);
		bTouchActive = false;
		bPinchActive = false;
	}
	
	private void Update()
	{
		if (AdjustmentsEnabled == false)
		{
			return;
		}
		
		if (bPinchActive)
		{	
			if (Input.touchCount == 2)
			{
				if (TouchDidMove(Input.GetTouch(0)) || TouchDidMove(Input.GetTouch(1)))
				{
					float fLengthBetweenTouches = GetDistanceBetweenTwoTouches();
	
					// 1 + (d - d0) / d0 simplifies to d / d0. Example: the fingers start 200 px
					// apart and are now 300 px apart, so fDiff is 1.5 and a start scale of 0.8
					// becomes 1.2. Scale is always taken from the gesture's start, so it does not
					// build up from frame to frame.
					float fDiff = 1.0f + ((fLengthBetweenTouches - fStartLength) / fStartLength);
		
					Vector3 vAfter = new Vector3(vStartObjScale.x * fDiff, vStartObjScale.y * fDiff, 1);
		
					gameObject.transform.localScale = vAfter;
					// Only the x component is recorded as the scale adjustment.
					m_fScaleAdjust = vAfter.x;
					
					// rotation
					float fAngle = GetAngleBetweenTwoTouches();
	
					float fAngleDiff = fAngle - fPrevAngle;
			
					gameObject.transform.RotateAround(new Vector3(0.0f, 0.0f, 1.0f), -fAngleDiff);
					
					m_fAngleAdjust -= fAngleDiff;
					
					// Rotation, unlike scale, is applied in steps, so the reference angle moves
					// forward on every frame with movement.
					fPrevAngle = fAngle;
				}
			}
			else
			{
				// Adding or lifting a finger ends the pinch. On the next frame the idle branch can
				// start a pan with the single remaining touch.
				bPinchActive = false;
			}
		}
		else if (bTouchActive)
		{
			if (Input.touchCount == 1)
			{
				if (TouchDidMove(Input.GetTouch(0)))
				{
					Vector3 curPos = GetTouchWorldPos(0);
					Vector3 diffPos = curPos - vLastPanPos;
					
					gameObject.transform.position += diffPos;
					vLastPanPos = curPos;	
					
					m_vOffset += diffPos;
				}
			}
			else
			{
				bTouchActive = false;
			}
		}
		else 
		{
			if (Input.touchCount == 2)
			{
				bPinchActive = true;
				// The baseline scale, distance and angle are captured on the first two-finger
				// frame. The pinch branch then compares against them.
				vStartObjScale = gameObject.transform.localScale;
				fStartLength = GetDistanceBetweenTwoTouches();
				fPrevAngle = GetAngleBetweenTwoTouches();
			}
			else if (Input.touchCount == 1)
			{
				vLastPanPos = GetTouchWorldPos(0);
				bTouchActive = true;
			}
		}
	}
}
