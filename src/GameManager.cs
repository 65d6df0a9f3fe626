/*
 * Starts the game's singleton managers, either all in one call or one per indexed call with a
 * progress fraction and banner text. Each frame it checks arcade-mode stick and button
 * combinations for both players to quit, reboot, or reset and reboot. Reboot and power-off run
 * sudo, with its password on standard input, and only in release builds on the Linux player.
 * Quitting the application triggers the power-off path.
 */
using System.Collections.Generic;
using System.Diagnostics;

using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : SingletonMonoBehaviour<GameManager> {
	#region Constant identifiers
	public const string REVERSE_VERSION_ID = "89.1.v" ;
	public const string REVERSE_COMPANY_ID = "LS oidutS elpmaxE" ;
	public const string REVERSE_YEAR_ID = "4202-6102" ;
	public const string COPYRIGHT_ID = "©" ;
	const string SUDO_PASSWORD = "SUDO_PASSWORD_PLACEHOLDER" ;
	#endregion
	protected GameManager() {
	}
	#region Unity events
	/// <summary>
	/// Managers are created here only when no StartUpObject with a LoadingControl exists; otherwise
	/// Awake creates none, leaving creation to indexed CreateManager calls.
	/// </summary>
	void Awake() {
		StartUpObject initialObject = FindObjectOfType<StartUpObject>() ;
		if ( initialObject == null || initialObject.GetComponent<LoadingControl>() == null ) {
			this.CreateManager() ;
		}
	}
	void Start() {
	}
	/// <summary>
	/// The branches are tested in order and only the first match runs, so quit takes priority over
	/// reboot and reboot over reset. Axes count as pushed beyond ±0.33 raw. Held inputs keep
	/// matching on later frames.
	/// </summary>
	void Update() {
		if ( ConfigurationManager.IS_ARCADE_MODE_ENABLED ) {
			// For power off
			if ( Input.GetAxisRaw("1Horizontal") < -0.33f &&
				 Input.GetAxisRaw("1Vertical") > 0.33f &&
				 Input.GetAxisRaw("2Horizontal") > 0.33f &&
				 Input.GetAxisRaw("2Vertical") > 0.33f &&
				 Input.GetButton("1Fire3") &&
				 Input.GetButton("1Fire4") &&
				 Input.GetButton("2Fire3") &&
				 Input.GetButton("2Fire4") ) {
				// In a player build Application.Quit leads to OnApplicationQuit, which powers the
				// host off.
				Application.Quit() ;
			} else if ( Input.GetButton("1Fire1") &&
						Input.GetButton("1Fire2") &&
						Input.GetButton("1Fire3") &&
						Input.GetButton("1Fire4") &&
						Input.GetButton("2Fire1") &&
						Input.GetButton("2Fire2") &&
						Input.GetButton("2Fire3") &&
						Input.GetButton("2Fire4") ) {
				// Matches only when all eight fire buttons of both players are held at once.
				this.RebootSystem() ;
			} else if ( Input.GetAxisRaw("1Horizontal") < -0.33f &&
						Input.GetAxisRaw("1Vertical") < -0.33f &&
						Input.GetAxisRaw("2Horizontal") > 0.33f &&
						Input.GetAxisRaw("2Vertical") < -0.33f &&
						Input.GetButton("1Fire3") &&
						Input.GetButton("1Fire4") &&
						Input.GetButton("2Fire3") &&
						Input.GetButton("2Fire4") ) {
				// Differs from the quit combination only in both vertical axes being below -0.33.
				// The configuration is reset and saved before the reboot starts.
				Singleton<ConfigurationManager>.GetInstance().ResetConfigurationAndSave() ;
				Singleton<SoundManager>.GetInstance().Play(SoundManager.AudioClipID.AUDIO_CLIP_ID_HIT_1, false) ;
				this.RebootSystem() ;
			}
		}
	}
	#endregion
	/// <summary>
	/// An index of -1 creates all eight in order and returns 8 × 1/8 = 1 with every description
	/// joined. An index from 0 to 7 creates one manager; for example, 2 returns (0.125, "HI SC").
	/// Any other index creates nothing and returns (0, empty).
	/// </summary>
	public KeyValuePair<float, string> CreateManager(int createdManagerIndex = -1) {
		float progressValue = 0f ;
		string progressMarkDescriptionValue = string.Empty ;
		if ( createdManagerIndex == 0 || createdManagerIndex == -1 ) {
			// Index 0 creates ConfigurationManager, which Update and both shutdown paths read.
			Singleton<ConfigurationManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "H" ;
		}
		if ( createdManagerIndex == 1 || createdManagerIndex == -1 ) {
			Singleton<TextManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI" ;
		}
		if ( createdManagerIndex == 2 || createdManagerIndex == -1 ) {
			Singleton<QuestionManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SC" ;
		}
		if ( createdManagerIndex == 3 || createdManagerIndex == -1 ) {
			Singleton<QuestionGroupManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SCOR" ;
		}
		if ( createdManagerIndex == 4 || createdManagerIndex == -1 ) {
			Singleton<PlayerManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SCORE S" ;
		}
		if ( createdManagerIndex == 5 || createdManagerIndex == -1 ) {
			Singleton<ScoreManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SCORE SCI" ;
		}
		if ( createdManagerIndex == 6 || createdManagerIndex == -1 ) {
			Singleton<NetClientManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SCORE SCIEN";
		}
		if ( createdManagerIndex == 7 || createdManagerIndex == -1 ) {
			Singleton<SoundManager>.CreateInstance() ;
			progressValue += ( 1f / 8f ) ;
			progressMarkDescriptionValue += "HI SCORE SCIENCE" ;
			// NavigationManager comes with step 7 and adds no progress of its own.
			SingletonMonoBehaviour<NavigationManager>.CreateInstance() ;
		}
		Mathf.Clamp01(progressValue) ;
		return new KeyValuePair<float, string>(progressValue, progressMarkDescriptionValue);
	}
	/// <summary>
	/// The password is written to sudo -S on its standard input. WaitForExit blocks the quitting
	/// thread until sudo returns.
	/// </summary>
	void OnApplicationQuit() {
		if ( Singleton<ConfigurationManager>.GetInstance().IsCurrentPlatformRelease() &&
			 Application.platform == RuntimePlatform.LinuxPlayer ) {
			ProcessStartInfo startInfo = new ProcessStartInfo () {
				FileName = "sudo",
				UseShellExecute = false,
				RedirectStandardError = true,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				CreateNoWindow = true,
				ArgumentList = { "-S", "poweroff", "-f" }
			};
			Process process = new Process () {
				StartInfo = startInfo
			};
			process.Start();
			process.StandardInput.WriteLine(SUDO_PASSWORD);
			process.WaitForExit () ;
		}
	}
	/// <summary>
	/// On non-release builds or other platforms this does nothing, so the reset combination only
	/// resets the configuration.
	/// </summary>
	void RebootSystem() {
		if ( Singleton<ConfigurationManager>.GetInstance().IsCurrentPlatformRelease() &&
			 Application.platform == RuntimePlatform.LinuxPlayer ) {
			ProcessStartInfo startInfo = new ProcessStartInfo () {
				FileName = "sudo",
				UseShellExecute = false,
				RedirectStandardError = true,
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				CreateNoWindow = true,
				ArgumentList = { "-S", "reboot", "-f" }
			};
			Process process = new Process () {
				StartInfo = startInfo
			};
			process.Start();
			process.StandardInput.WriteLine(SUDO_PASSWORD);
			process.WaitForExit () ;
		}
	}
}
