/*
 * Sets up the game at startup: full screen, a GameManager if none exists, CanvasScaler matching by
 * aspect ratio, and editor-only screenshots on a key.
 */
using UnityEngine;

public class StartUpObject : MonoBehaviour {
	public UnityEngine.KeyCode mScreenshotKeyCode = UnityEngine.KeyCode.PageDown;

	private void Awake() {
		Debug.Log("Main Object Awake");

		UnityEngine.Screen.fullScreen = true;
		
		if (SingletonMonoBehaviour<GameManager>.GetInstance() == null) {
			SingletonMonoBehaviour<GameManager>.CreateInstance();
		}
	}

	private void Start() {
		if (SingletonMonoBehaviour<NavigationManager>.GetInstance() != null) {
			SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(false);
		}

		// Match height (1) when height/width is under 1.8, else width (0): 1080/1920 ≈ 0.56 gives
		// 1, and 2400/1080 ≈ 2.22 gives 0.
		float matchValue = ((float)Screen.height / (float)Screen.width < 1.8f) ? 1.0f : 0.0f;

		UnityEngine.UI.CanvasScaler[] canvasScalerArray = GameObject.FindObjectsOfType<UnityEngine.UI.CanvasScaler>();
		foreach (UnityEngine.UI.CanvasScaler canvasScaler in canvasScalerArray) {
			canvasScaler.matchWidthOrHeight = matchValue;
		}
	}

	private void Update() {
		if (Input.GetKeyDown(mScreenshotKeyCode)) {
			if (Singleton<ConfigurationManager>.GetInstance().IsCurrentPlatformEditor()) {
				// File names come from the current millisecond, 0 to 999, so two captures can get
				// the same name and the later one replaces the earlier.
				ScreenCapture.CaptureScreenshot(Application.dataPath + "/Resources/Images/" + System.DateTime.Now.Millisecond.ToString() + ".png");
			}
		}
	}
}
