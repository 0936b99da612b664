/*
 * Shows the sharing screen for a finished froyo. Start opens a progress dialog and requests a
 * full-screen capture, and the ScreenShotReadyEvent handler saves it, activates rootObj and closes
 * the dialog. Each share button stores a DialogType in m_eDialogType and opens a Yes/No alert;
 * alertButtonClickedEvent runs the matching action only for the YesString label, then resets the
 * type to None. Twitter and Facebook actions may first run a login, whose success callbacks carry
 * on with the post. The upload coroutine gets or reuses a stored UID, fetches an item id,
 * JPEG-encodes the capture and posts it, and success sets froyoUploaded, which blocks further
 * uploads. Every subscription made in OnEnableInternal is undone in OnDisableInternal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using org.json;
using PreviewLabs;


public class shareoverlay : UIScreen
{
	// const strings
	private const string YesString = "Yes!";
	
	// Public
	public GameObject    	rootObj;
	/// <summary>
	/// Handed to MoveFroyoEvent when the app is reset.
	/// </summary>
	public GameObject		wipeoffMarker;

	// member variables
	private bool 					froyoUploaded				= false;

	// events
	protected override void OnEnableInternal()
	{
		// The handlers below touch this screen's state, so each one is paired with a removal in
		// OnDisableInternal.
		base.OnEnableInternal();

		// manager events
		EventSystem.Get().AddListener<ScreenShotReadyEvent>(OnScreenShotReadyEvent);
		
		// twitter events
		TwitterAndroidManager.loginDidSucceedEvent += twitterLoginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent += twitterLoginDidFailEvent;
		TwitterAndroidManager.requestSucceededEvent += twitterRequestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent += twitterRequestFailedEvent;

		// fb events
		FacebookManager.sessionOpenedEvent += facebooksessionOpenedEvent;
		FacebookManager.loginFailedEvent += facebookloginFailedEvent;
		FacebookManager.reauthorizationFailedEvent += facebookreauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += facebookreauthorizationSucceededEvent;
		
		// Etc Events
		EtceteraAndroidManager.alertButtonClickedEvent += alertButtonClickedEvent;
	}
	
	protected override void OnDisableInternal()
	{
		base.OnDisableInternal();
		// With the listener removed, a capture that completes while the screen is disabled is
		// ignored.
		EventSystem.Get().RemoveListener<ScreenShotReadyEvent>(OnScreenShotReadyEvent);

		// twitter events
		TwitterAndroidManager.loginDidSucceedEvent -= twitterLoginDidSucceedEvent;
		TwitterAndroidManager.loginDidFailEvent -= twitterLoginDidFailEvent;
		TwitterAndroidManager.requestSucceededEvent -= twitterRequestSucceededEvent;
		TwitterAndroidManager.requestFailedEvent -= twitterRequestFailedEvent;
		
		// fb events
		FacebookManager.sessionOpenedEvent -= facebooksessionOpenedEvent;
		FacebookManager.loginFailedEvent -= facebookloginFailedEvent;
		FacebookManager.reauthorizationFailedEvent -= facebookreauthorizationFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= facebookreauthorizationSucceededEvent;

		// Etc Events
		EtceteraAndroidManager.alertButtonClickedEvent -= alertButtonClickedEvent;
	}
	
	// event system
	private void OnScreenShotReadyEvent(ScreenShotReadyEvent e)
	{
		// The capture is saved before rootObj is activated on the next line.
		screencapturer.SaveToGallery(true);
		NGUITools.SetActive(rootObj, true);
		
		audiomanager.PlayClip("yeah");

		// Closes the "Preparing Froyo" dialog opened in Start.
		EtceteraAndroid.hideProgressDialog();
	}

	// lifetime events
	void Start()
	{
		EtceteraAndroid.showProgressDialog("Preparing Froyo", string.Empty);
		// Requests a capture from origin 0,0 at Screen.width by Screen.height. The progress dialog
		// stays up until OnScreenShotReadyEvent hides it.
		EventSystem.Get().Dispatch(new RequestScreenShotEvent(0, 0, Screen.width, Screen.height));
	}
	
	// ui events
	private enum DialogType
	{
		/// <summary>
		/// None means no confirmation is pending. A Yes click with None matches no case and does
		/// nothing.
		/// </summary>
		None,
		Gallery,
		Email,
		Facebook,
		Twitter,
		UploadToR2,
		Reset
	}
	/// <summary>
	/// Every alert reports through the same alertButtonClickedEvent, so this records which
	/// confirmation is open. It is set just before each showAlert and reset after any click.
	/// </summary>
	private DialogType m_eDialogType;
	
	private void OnMakeNewFroyoPressed()
	{
		m_eDialogType = DialogType.Reset;
		EtceteraAndroid.showAlert("Make another Froyo?", "Current froyo will be thrown away", YesString, "No");
	}

	/// <summary>
	/// Dispatches MakeNewFroyoEvent from the outro hook. ResetFroyoApp itself only calls
	/// StartOutro.
	/// </summary>
	protected override void OutroDone ()
	{
		EventSystem.Get().Dispatch(new MakeNewFroyoEvent());
	}

	private void ResetFroyoApp()
	{
		// Dispatches BackgroundSelectedEvent only when the background differs from the default, so
		// no event fires when nothing would change.
		if (Froyo.Get().m_nBGIndex != backgroundsdata.DefaultBackgroundIndex)
		{
			EventSystem.Get().Dispatch(new BackgroundSelectedEvent(backgroundsdata.DefaultBackgroundIndex, false));
		}

		EventSystem.Get().Dispatch(new MoveFroyoEvent(wipeoffMarker));

		StartOutro();
	}

	private void SaveToGallery()
	{
		// Saves the capture first, then passes the path it reads afterwards,
		// m_sLastSavedPathNoReplace, to the Android gallery.
		screencapturer.SaveToGallery(false);
		EtceteraAndroid.saveImageToGallery(screencapturer.m_sLastSavedPathNoReplace, "Froyo Party!");
		// Its only button is OK, which is not YesString, so clicking it just resets m_eDialogType.
		EtceteraAndroid.showAlert("Froyo Saved!", "Your froyo should be in your gallery now", "OK");
	}

	private void OnSaveToGalleryPressed()
	{
		m_eDialogType = DialogType.Gallery;
		EtceteraAndroid.showAlert("Save to Gallery?", "Save your froyo to your image gallery?", YesString, "No");
	}
	
	private void OnEmailButtonClicked()
	{
		m_eDialogType = DialogType.Email;
		EtceteraAndroid.showAlert("Share by Email", "Email your froyo?", YesString, "No");
	}
	
	private void OnUploadToR2Pressed()
	{
		if (froyoUploaded)
		{
			EtceteraAndroid.showAlert("Error", "You only need to upload your froyo once!", "OK");
		}
		else
		{
			m_eDialogType = DialogType.UploadToR2;
			EtceteraAndroid.showAlert("Send your froyo to the OBRANOR Foryo Gallery?!", "Each creation can only be uploaded once", YesString, "No");
		}
	}
	
	// OBRANOR events
	IEnumerator UploadToR2()
	{
		// Started by name from alertButtonClickedEvent. Each yielded WWW suspends the coroutine
		// until the request completes. On any request error the code hides the dialog, shows an
		// alert and stops with yield break.
		EtceteraAndroid.showProgressDialog("Uploading...", string.Empty);
		
		string sUID = string.Empty;
		string sCurItemID = string.Empty;
		// After the first successful request the UID is kept in PreviewLabs.PlayerPrefs under
		// "UID", and later uploads skip the account request.
		if (PreviewLabs.PlayerPrefs.HasKey("UID"))
		{
			sUID = PreviewLabs.PlayerPrefs.GetString("UID");
		}
		else
		{
			// register UID for the first time
			WWW myUIDRequest = new WWW("http://gallery.example/apps/froyogallery/getaccount.php?app=ufroyo2");
			yield return myUIDRequest;
			if (myUIDRequest.error != null)
			{
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showAlert("Error uploading to Server", "Please try again later", "OK");
				yield break;
			}
			else
			{
				// The response body is decoded as UTF-8 JSON, and its "id" string field becomes
				// the UID.
				string sResponse = System.Text.Encoding.UTF8.GetString(myUIDRequest.bytes);
				
				Debug.Log("Response: " + sResponse);
				
				JSONObject oJSON = new JSONObject(sResponse);
				sUID = oJSON.GetField("id").str;
				
				Debug.Log("UID Recieved: " + sUID);
				
				PreviewLabs.PlayerPrefs.SetString("UID", sUID);
				// Flush writes the new UID out at once rather than waiting for a later save.
				PreviewLabs.PlayerPrefs.Flush();
			}
		}
		
		// Continues only with a non-empty UID.
		if (sUID.Length > 0)
		{
			// user ID found, now get item id
			WWW itemIDRequest = new WWW("http://gallery.example/apps/froyogallery/getid.php?app=ufroyo2");
			yield return itemIDRequest;
			
			if (itemIDRequest.error != null)
			{
				EtceteraAndroid.hideProgressDialog();
				EtceteraAndroid.showAlert("Error uploading to Server", "Please try again later", "OK");
				yield break;
			}
			else
			{
				string sResponse = System.Text.Encoding.UTF8.GetString(itemIDRequest.bytes);

				Debug.Log("Response: " + sResponse);

				JSONObject oJSON = new JSONObject(sResponse);
				sCurItemID = oJSON.GetField("id").str;
				
				Debug.Log("item ID: " + sCurItemID);

				// Encodes the screenshot texture at quality 100, checking isDone once per frame
				// until the encoder finishes.
				JPGEncoder jpgEncoder = new JPGEncoder(screencapturer.screenShotTexture, 100f);
				while (!jpgEncoder.isDone)
				{
					yield return null;
				}
				
				WWWForm wwwPostForm = new WWWForm();  
				
				// The form carries the JPEG bytes as "userfile" with type image/jpeg, plus text
				// fields that pair the image with the UID and the item id fetched above.
				wwwPostForm.AddBinaryData("userfile", jpgEncoder.GetBytes(), "ipodfile.jpg", "image/jpeg");
				wwwPostForm.AddField("app", "ufroyo2");  
				wwwPostForm.AddField("functionName", "uploadImage");  
				wwwPostForm.AddField("uid", sUID);  
				wwwPostForm.AddField("itemid", sCurItemID);  
				
				// Passing a form makes this a POST.
				WWW uploadURL = new WWW("http://gallery.example/apps/froyogallery/upload.php", wwwPostForm);  
				
				yield return uploadURL;
				
				// The dialog is hidden before the result is checked, so both outcomes replace it
				// with an alert.
				EtceteraAndroid.hideProgressDialog();
				
				if (uploadURL.error != null) 
				{  
					EtceteraAndroid.showAlert("Error uploading to Server", "Please try again later", "OK");
					Debug.Log("upload error"+uploadURL.error);
				}
				else
				{
					// Only this branch sets froyoUploaded.
					froyoUploaded = true;
					EtceteraAndroid.showAlert("Upload Complete!", string.Empty, "OK");
					Debug.Log("upload complete");
				}
			}
		}
	}
	
	
	
	// Twitter Events
	
	private void OnTwitterButtonPressed()
	{
		m_eDialogType = DialogType.Twitter;
		EtceteraAndroid.showAlert("Tweet your froyo", "Share your froyo to Twitter?", YesString, "No");
	}

	/// <summary>
	/// Shows a progress dialog that twitterRequestSucceededEvent or twitterRequestFailedEvent
	/// closes, then posts screencapturer.screenShot with fixed text.
	/// </summary>
	private void TweetMyFroyo()
	{
		EtceteraAndroid.showProgressDialog("Tweeting...", string.Empty);
		TwitterAndroid.postUpdateWithImage("join my #FroyoParty!", screencapturer.screenShot);
	}
	
	/// <summary>
	/// When not logged in, the Twitter case opens showLoginDialog, and a successful login carries
	/// straight on into the tweet.
	/// </summary>
	private void twitterLoginDidSucceedEvent(string username)
	{
		// post update
		TweetMyFroyo();
	}
	
	private void twitterLoginDidFailEvent(string error)
	{
		EtceteraAndroid.showAlert("Error", "Login Failed, please try again", "OK");
	}
	
	private void twitterRequestSucceededEvent(object response)
	{
		EtceteraAndroid.hideProgressDialog();
		
		EtceteraAndroid.showAlert("Tweet successful!", string.Empty, "OK");
	}
	
	void twitterRequestFailedEvent(string error)
	{
		EtceteraAndroid.hideProgressDialog();
		
		EtceteraAndroid.showAlert("Error", "Error tweeting your froyo, please try again later.", "OK");
	}
	
	
	// Facebook events
	private void PostToFacebook()
	{
		// Asks for publish_actions with audience Everyone. The post itself happens in
		// facebookreauthorizationSucceededEvent, and a refusal goes to
		// facebookreauthorizationFailedEvent.
		FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions" }, FacebookSessionDefaultAudience.Everyone);
	}
	

	/// <summary>
	/// Completion callback passed to postImage. A non-null error means the post failed.
	/// </summary>
	void facebookcompletionHandler(string error, object result)
	{
		EtceteraAndroid.hideProgressDialog();
		
		if (error != null)
		{
			EtceteraAndroid.showAlert("Error Posting to Facebook", "Please try again.", "OK");
		}
		else
		{
			EtceteraAndroid.showAlert("Facebook Post Complete!", string.Empty, "OK");
		}
	}
	
	private void OnFacebookButtonPressed()
	{
		m_eDialogType = DialogType.Facebook;
		EtceteraAndroid.showAlert("Share to Facebook", "Share your froyo to Facebook?", YesString, "No");
	}
	
	/// <summary>
	/// After the read-permission login from the Facebook case opens a session, this continues to
	/// the publish-permission request.
	/// </summary>
	void facebooksessionOpenedEvent()
	{
		PostToFacebook();
	}
	
	void facebookloginFailedEvent(string sError)
	{
		EtceteraAndroid.showAlert("Facebook Login Failed", "Please try again.", "OK");
	}
	
	void facebookreauthorizationSucceededEvent()
	{
		EtceteraAndroid.showProgressDialog("Posting to Facebook...", string.Empty);
		// The progress dialog shown above is closed by facebookcompletionHandler.
		Facebook.instance.postImage(screencapturer.screenShot, "Making my delicious Froyo!", facebookcompletionHandler);
	}
	
	void facebookreauthorizationFailedEvent(string error)
	{
		EtceteraAndroid.showAlert("Error Posting to Facebook", "Please try again.", "OK");
	}
	
	// Etc Events
	
	void alertButtonClickedEvent(string positiveButton)
	{
		// Only the positive label runs an action. No, OK and any other label fall through to the
		// reset below.
		if (positiveButton == YesString)
		{
			switch (m_eDialogType)
			{
			case DialogType.Gallery:
				SaveToGallery();
				break;
				
			case DialogType.Email:
				// Opens an email with no recipient, a fixed subject and body, and
				// m_sLastSavedPathReplaced as the attachment.
				EtceteraAndroid.showEmailComposer(string.Empty, "I made this froyo just for you!", "Hi,\n\nI made this froyo just for you using the Froyo party! app.", false, screencapturer.m_sLastSavedPathReplaced);
				break;
				
			case DialogType.Facebook:
				
				if (FacebookAndroid.isSessionValid())
				{
					PostToFacebook();
				}
				else
				{
					// Logs in with only the "email" read permission. facebooksessionOpenedEvent
					// then calls PostToFacebook.
					FacebookAndroid.loginWithReadPermissions(new string[] { "email" });
				}
				break;
				
			case DialogType.Twitter:
				
				if (TwitterAndroid.isLoggedIn())
				{
					// post update
					TweetMyFroyo();
				}
				else
				{
					// show Twitter login page
					TwitterAndroid.showLoginDialog();
				}
				break;
				
			case DialogType.UploadToR2:
				// Started by its method name as a string, so renaming UploadToR2 requires changing
				// this string too.
				StartCoroutine("UploadToR2");
				break;

			case DialogType.Reset:
				ResetFroyoApp();
				break;
			}
		}
		
		// Reset after any click, including No, so a stale type never carries over to the next
		// alert.
		m_eDialogType = DialogType.None;
	}
}
