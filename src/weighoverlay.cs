/*
 * Weighing step. On start it moves the froyo onto this screen's placement marker, reads its
 * weight, and plays a ticking sound. Update then counts an LCD-style display up from 0 to that
 * weight over COUNTER_TIME seconds. When the count ends, it enables the next button and rings a
 * bell. On Android it also shows an alert with the weight and the cost. The button or any alert
 * button runs the outro, which then dispatches CurrentStepCompleteEvent.
 */
using UnityEngine;

public class weighoverlay : UIScreen 
{
	private float fTimer;	
	private float fFroyoWeight = 7.26f;
	public float COUNTER_TIME = 1.0f;
	
	public UISprite Tens;
	public UISprite Ones;
	public UISprite tenths;
	public UISprite hundreths;
	public UITable counterTable;
	public GameObject froyoPlacementMarker;
	public UIButton nextButton;
		
	private bool IsAndroidHardware()
	{
		return Application.platform == RuntimePlatform.Android;
	}
	
	protected override void OnEnableInternal()
	{	
		base.OnEnableInternal();
		
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}	

	protected override void StartInternal ()
	{
		fFroyoWeight = Froyo.Get().CalcWeight();

		if (froyoPlacementMarker != null)
		{
			EventSystem.Get().Dispatch(new MoveFroyoEvent(froyoPlacementMarker));			
		}
		
		if (nextButton != null)
		{
			nextButton.isEnabled = false;
			// On Android the button is hidden and the alert leads on instead. On other platforms
			// the button is shown but stays disabled until the count ends.
			NGUITools.SetActive(nextButton.gameObject, !IsAndroidHardware());
		}
		
		UpdateCounter(0);
		
		audiomanager.PlayClip("ticktick");
	}
	
	private void Update()
	{
		if (fTimer < COUNTER_TIME)
		{
			fTimer += Time.deltaTime;
			
			if(fTimer >=  COUNTER_TIME)
			{
				// Clamping makes the last frame show the exact weight and keeps later frames out
				// of this block, so the bell and the alert happen only once.
				fTimer = COUNTER_TIME;
				nextButton.isEnabled = true;
				
				audiomanager.StopClip("ticktick");
				audiomanager.PlayClip("bell");
				
				if (IsAndroidHardware())
				{
					string sMessage = "Weight: " + fFroyoWeight.ToString() + " oz\n";
					// Cost is 0.29 per ounce, formatted as currency in the current culture.
					// Example: 7.26 oz gives 2.1054, shown as $2.11 in a US culture.
					float cost = fFroyoWeight * 0.29f;
					sMessage += string.Format("Cost: {0:C}", cost);					
					EtceteraAndroid.showAlert("sweeeet!", sMessage, "Next!");
				}
			}
			
			float fProgress = fTimer / COUNTER_TIME;
			// Example: after 0.5 s of a 1 s count with a weight of 7.26, the display reads 3.63.
			float fCurWeight = Mathf.Lerp(0.0f, fFroyoWeight, fProgress);
			
			UpdateCounter(fCurWeight);			
		}		
	}
	
	private void UpdateCounterSprite(UISprite sprite, ref float fValue, float fDivider)
	{
		// Each call takes the digit for one place and leaves the remainder in fValue for the next
		// call. Example: 7.2601 gives tens 0, ones 7, tenths 2 and hundredths 6.
		int nVal = (int)(fValue / fDivider);
		sprite.spriteName = "lcdfont_" + nVal;
		sprite.MakePixelPerfect();
		fValue = fValue - (nVal * fDivider);
	}
	
	private void UpdateCounter(float fValue)
	{
		// A weight stored just below its hundredths, such as 3.32, still shows that last digit.
		fValue += 0.0001f;

		// Below 10 the tens digit is hidden, so 7.26 does not show a leading zero.
		NGUITools.SetActive(Tens.gameObject, fValue >= 10);

		UpdateCounterSprite(Tens, ref fValue, 10.0f);
		UpdateCounterSprite(Ones, ref fValue, 1.0f);
		UpdateCounterSprite(tenths, ref fValue, 0.1f);
		UpdateCounterSprite(hundreths, ref fValue, 0.01f);
		
		// Repositioning lets the table close the gap when the tens digit is shown or hidden.
		counterTable.repositionNow = true;
	}
	
	private void OnContinueButtonClicked()
	{
		StartOutro();
	}
	
	protected override void OutroDone()
	{
		EventSystem.Get().Dispatch(new CurrentStepCompleteEvent());
	}	

	private void alertButtonClickedEvent( string positiveButton )
	{
		// Any alert button, whatever its label, continues to the outro.
		StartOutro();		
	}	
}
