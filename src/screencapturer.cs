using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Takes the screenshot that the share screen posts, mails and saves. The last one is kept in the
/// statics, so the share screen reaches it without a reference to this component.
/// </summary>
public class screencapturer : MonoBehaviour
{
	public static Texture2D screenShotTexture = null;
	public static byte[] screenShot = null;

	/// <summary>
	/// The one file that SaveToGallery(true) overwrites each time, used as the mail attachment.
	/// </summary>
	public static string m_sLastSavedPathReplaced = string.Empty;
	public static string m_sLastSavedPathNoReplace = string.Empty;

	private void OnEnable()
	{
		EventSystem.Get().AddListener<RequestScreenShotEvent>(OnRequestScreenShotEvent);
	}

	private void OnDisable()
	{
		EventSystem.Get().RemoveListener<RequestScreenShotEvent>(OnRequestScreenShotEvent);
	}

	private void OnRequestScreenShotEvent(RequestScreenShotEvent e)
	{
		StartCoroutine(CaptureScreen(e));
	}

	private IEnumerator CaptureScreen(RequestScreenShotEvent e)
	{
		// The screen is read only once the frame is fully drawn.
		yield return new WaitForEndOfFrame();

		screenShotTexture = new Texture2D(e.m_nWidth, e.m_nHeight);
		screenShotTexture.ReadPixels(new Rect(e.m_nX, e.m_nY, e.m_nWidth, e.m_nHeight), 0, 0);
		screenShotTexture.Apply();
		screenShot = screenShotTexture.EncodeToPNG();

		EventSystem.Get().Dispatch(new ScreenShotReadyEvent());
	}

	/// <summary>
	/// Writes the last screenshot as PNG under Application.persistentDataPath: to one fixed file
	/// when bReplace is true, else to a new numbered file.
	/// </summary>
	public static void SaveToGallery(bool bReplace)
	{
		string sFolder = Application.persistentDataPath;
		Directory.CreateDirectory(sFolder);

		if (bReplace)
		{
			m_sLastSavedPathReplaced = Path.Combine(sFolder, "froyo.png");
			File.WriteAllBytes(m_sLastSavedPathReplaced, screenShot);
		}
		else
		{
			int nNumber = 1;
			string sPath = Path.Combine(sFolder, "froyo_1.png");
			while (File.Exists(sPath))
			{
				nNumber++;
				sPath = Path.Combine(sFolder, "froyo_" + nNumber + ".png");
			}

			m_sLastSavedPathNoReplace = sPath;
			File.WriteAllBytes(m_sLastSavedPathNoReplace, screenShot);
		}
	}
}
