/*
 * Loads, holds and saves the game's settings: language, sound volumes, local player nickname,
 * password and extra info, kid mode, rank codes and a ten-row arcade score table. The constructor
 * picks a loader by platform. In the editor it reads a Resources text asset, and in builds it
 * reads an XML file under the persistent data path. Either loader falls back to built-in defaults.
 * Getters expose the loaded values to other managers. SaveConfiguration first pulls fresh values
 * from the sound, player, question-group and score singletons into the fields, then writes them
 * back as attributes of one Configurations element. The password attribute goes through a
 * character-substitution step on save and on load.
 */
using System;
using System.IO;

using UnityEngine;
using System.Xml;
using System.Globalization;

/// <summary>
/// Every setting lives in private fields of one singleton instance. Loading fills the fields, and
/// saving refreshes them from other managers before writing, so the fields act as the staging area
/// between the file and the rest of the game.
/// </summary>
public class ConfigurationManager : Singleton<ConfigurationManager>
{
	// Arcade mode. Change for any other as soon as possible.
	public static bool IS_ARCADE_MODE_ENABLED = false;
	/// <summary>
	/// These flags are static field initializers, which run in textual order once at type
	/// initialization, so each reads the arcade flag's value at that moment. Assigning
	/// IS_ARCADE_MODE_ENABLED later at runtime does not update them. The ones joined with false
	/// stay false whatever the arcade flag holds.
	/// </summary>
	public static bool IS_ARCADE_TACTILE = false && IS_ARCADE_MODE_ENABLED;
	/// <summary>
	/// Follows the arcade flag directly, so it is true exactly when arcade mode was enabled at type
	/// initialization.
	/// </summary>
	public static bool IS_ARCADE_VOLUME_RESTRICTED = IS_ARCADE_MODE_ENABLED;
	public static bool IS_ARCADE_KID_MODE_SWITCH_LOCKED = false && IS_ARCADE_MODE_ENABLED;
	public static bool IS_ARCADE_BUTTON_FLAG_ENABLED = false && IS_ARCADE_MODE_ENABLED;
	/// <summary>
	/// Takes the arcade flag's value at type initialization, like the line above.
	/// </summary>
	public static bool IS_ARCADE_NORMAL_QUIZ_NUMBER_OF_QUESTIONS_REDUCED = IS_ARCADE_MODE_ENABLED;

	public static bool IS_KID_MODE_BRANDED_AS_JUNIOR = true;

	public static bool IS_GYMKHANA_ENABLED = false;

	/// <summary>
	/// Read by IsTournamentCurieEnabled; while false, French and Basque players do not get that
	/// tournament.
	/// </summary>
	public static bool IS_TOURNAMENT_CURIE_ENABLED_FOR_FRENCH_AND_BASQUE = false;

	// Gold 18 and Gold 19 are now broken as the question group IDs are no longer compatible with the settings.
	public static bool IS_TEST_GOLD_18_AND_GOLD_19_CONFIGURATION_OVERRIDDEN = true;

	/// <summary>
	/// The member names double as the file format. Saving writes mLanguageID.ToString(), and both
	/// loaders match those exact strings back, so renaming a member changes which saved files load
	/// as that language. LANGUAGE_IDS comes last and, with default numbering, equals the count of
	/// the seven languages before it.
	/// </summary>
	public enum LanguageID
	{
		LANGUAGE_ID_ENGLISH,  // We're using english as a base.
		LANGUAGE_ID_SPANISH,
		LANGUAGE_ID_FRENCH,
		LANGUAGE_ID_ARAGONESE,
		LANGUAGE_ID_BASQUE,
		LANGUAGE_ID_GALICIAN,
		LANGUAGE_ID_GERMAN,
		LANGUAGE_IDS
	}

	/// <summary>
	/// Starts as English, but both loaders replace it, with Spanish as their fallback. English
	/// therefore survives only on platforms where the constructor runs neither loader.
	/// </summary>
	public ConfigurationManager.LanguageID mLanguageID = LanguageID.LANGUAGE_ID_ENGLISH;

	/// <summary>
	/// Both volumes are refreshed from SoundManager on every save and handed back out through
	/// GetVolume.
	/// </summary>
	private float				effectsVolume;
	private float				musicVolume;
	private string				mNickname;
	/// <summary>
	/// Kept decoded in memory; only the file copy passes through Encrypt and Decrypt.
	/// </summary>
	private string				mPass;
	private string				mAdditionalInfo;
	/// <summary>
	/// Stored as an int, 1 or 0 when written by a save; IsKidModeEnabled treats any nonzero value
	/// as on.
	/// </summary>
	private int					mKidMode;
	/// <summary>
	/// Both codes are kept as strings exactly as ScoreManager formats them and are never parsed
	/// here.
	/// </summary>
	private string				mRankCode;
	private string				mPointsNextCode;
	/// <summary>
	/// mTable0 to mTable9 hold the names of the ten arcade table rows, read by index through
	/// GetArcadeTableName.
	/// </summary>
	private string				mTable0;
	private string				mTable1;
	private string				mTable2;
	private string				mTable3;
	private string				mTable4;
	private string				mTable5;
	private string				mTable6;
	private string				mTable7;
	private string				mTable8;
	private string				mTable9;
	/// <summary>
	/// mScore0 to mScore9 hold the matching scores for the same rows, read through
	/// GetArcadeTableScore.
	/// </summary>
	private int					mScore0;
	private int					mScore1;
	private int					mScore2;
	private int					mScore3;
	private int					mScore4;
	private int					mScore5;
	private int					mScore6;
	private int					mScore7;
	private int					mScore8;
	private int					mScore9;

	/// <summary>
	/// Release platforms load from persistent storage and editors load the Resources asset. Any
	/// other platform runs neither loader, so the string fields stay null and the volumes stay 0.
	/// Arcade builds also cap the frame rate at 25.
	/// </summary>
	public ConfigurationManager() : base()
	{
		// Only logs; construction carries on even if an instance is already registered.
		if( Singleton<ConfigurationManager>.GetInstance() != null )
		{
			Debug.LogError("Constructor called for an already present singleton!!!");
		}

		if(IsCurrentPlatformRelease())
		{
			LoadConfig();
		}
		else if(IsCurrentPlatformEditor())
		{
			Debug.Log("Trying to load configuration for editor");
			LoadConfigEditor();
		}

		if(IS_ARCADE_MODE_ENABLED)
		{
			Application.targetFrameRate = 25;
		}
	}

	public static QuestionGroupManager.QuizLevel GetNumberOfQuizLevels()
	{
		return IS_ARCADE_MODE_ENABLED ? QuestionGroupManager.QuizLevel.QUIZ_LEVELS : QuestionGroupManager.QuizLevel.QUIZ_LEVEL_ARCADE;
	}

	public ConfigurationManager.LanguageID GetLanguageID()
	{
		return mLanguageID;
	}

	/// <summary>
	/// The field is assigned before the reload, so any call to GetLanguageID during the reload
	/// already returns the new language.
	/// </summary>
	public void SetLanguageID(ConfigurationManager.LanguageID languageID)
	{
		mLanguageID = languageID;
		LanguageChangedControl();
	}

	/// <summary>
	/// Texts load before questions; the change is not saved to disk here.
	/// </summary>
	private void LanguageChangedControl()
	{
		// We need to reload texts and questions now.
		Singleton<TextManager>.GetInstance().LoadTexts();
		Singleton<QuestionManager>.GetInstance().LoadQuestions();
	}

	/// <summary>
	/// Locals start with defaults and are overwritten by every attribute found. If the asset is
	/// missing entirely, the else branch assigns the full default set instead.
	/// </summary>
	private void LoadConfigEditor()
	{
		string languageString = "";

		string effectsVolumeString = "0.0f";
		string musicVolumeString = "0.0f";
		string nicknameString = PlayerManager.NICKNAME_INVALID;
		string passString = "";
		string additionalInfoString = "";
		string kidModeString = "0";

		string rankCodeString = "";
		string pointsNextCodeString = "";
		string table0String = "";
		string table1String = "";
		string table2String = "";
		string table3String = "";
		string table4String = "";
		string table5String = "";
		string table6String = "";
		string table7String = "";
		string table8String = "";
		string table9String = "";
		string score0String = "";
		string score1String = "";
		string score2String = "";
		string score3String = "";
		string score4String = "";
		string score5String = "";
		string score6String = "";
		string score7String = "";
		string score8String = "";
		string score9String = "";

		// Just read file from editor
		TextAsset data = UnityEngine.Resources.Load("XML/Settings", typeof(TextAsset)) as TextAsset;
		if( data != null )
		{
			// Read in settings
		    try
		    {
				using (XmlReader reader = XmlReader.Create(new System.IO.StringReader(data.text)))
				{
					// Scans every node. If the element appears more than once, the attributes of
					// the last one win.
					while (reader.Read())
					{
						// An end tag also reports the name Configurations. It has no attributes,
						// so the HasAttributes check lets only the start element supply values.
						if (reader.Name == "Configurations")
						{
							if(reader.HasAttributes)
							{
								languageString = reader.GetAttribute("language");

								effectsVolumeString = reader.GetAttribute("effectsVolume");
								musicVolumeString = reader.GetAttribute("musicVolume");
								nicknameString = reader.GetAttribute("nk");
								passString = reader.GetAttribute("ps");
								additionalInfoString = reader.GetAttribute("ai");
								kidModeString = reader.GetAttribute("km");
								rankCodeString = reader.GetAttribute("rk");
								pointsNextCodeString = reader.GetAttribute("nx");
								table0String = reader.GetAttribute("t0");
								table1String = reader.GetAttribute("t1");
								table2String = reader.GetAttribute("t2");
								table3String = reader.GetAttribute("t3");
								table4String = reader.GetAttribute("t4");
								table5String = reader.GetAttribute("t5");
								table6String = reader.GetAttribute("t6");
								table7String = reader.GetAttribute("t7");
								table8String = reader.GetAttribute("t8");
								table9String = reader.GetAttribute("t9");
								score0String = reader.GetAttribute("s0");
								score1String = reader.GetAttribute("s1");
								score2String = reader.GetAttribute("s2");
								score3String = reader.GetAttribute("s3");
								score4String = reader.GetAttribute("s4");
								score5String = reader.GetAttribute("s5");
								score6String = reader.GetAttribute("s6");
								score7String = reader.GetAttribute("s7");
								score8String = reader.GetAttribute("s8");
								score9String = reader.GetAttribute("s9");
							}
						}
					}
				}
	        }
	        catch (Exception e)
	        {
	            Debug.LogError("There was an error loading XML file" + e);
	        }

			// An empty or unknown string, including a missing attribute, falls to Spanish.
			switch(languageString)
			{
				case "LANGUAGE_ID_ENGLISH":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH;
					break;
				case "LANGUAGE_ID_SPANISH":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
					break;
				case "LANGUAGE_ID_FRENCH":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_FRENCH;
					break;
				case "LANGUAGE_ID_ARAGONESE":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ARAGONESE;
					break;
				case "LANGUAGE_ID_BASQUE":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_BASQUE;
					break;
				case "LANGUAGE_ID_GALICIAN":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_GALICIAN;
					break;
				case "LANGUAGE_ID_GERMAN":
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_GERMAN;
					break;
				default:
					mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
					break;
			}
			// Replacing commas lets a value written under a comma-decimal culture parse
			// invariantly. For example, "0,3" becomes "0.3", which parses to 0.3f.
			effectsVolume = float.Parse(effectsVolumeString.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat);
			musicVolume = float.Parse(musicVolumeString.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat);
			mNickname = nicknameString;
			// An empty attribute stays empty; anything else is run through Decrypt to recover the
			// plain password.
			mPass = passString == "" ? "" : Decrypt(passString);
			mAdditionalInfo = additionalInfoString;
			// This parsing runs outside the try block above, so only XML read errors are caught
			// and logged there.
			mKidMode = int.Parse(kidModeString);

			mRankCode = rankCodeString;
			mPointsNextCode = pointsNextCodeString;
			mTable0 = table0String;
			mTable1 = table1String;
			mTable2 = table2String;
			mTable3 = table3String;
			mTable4 = table4String;
			mTable5 = table5String;
			mTable6 = table6String;
			mTable7 = table7String;
			mTable8 = table8String;
			mTable9 = table9String;
			mScore0 = int.Parse(score0String);
			mScore1 = int.Parse(score1String);
			mScore2 = int.Parse(score2String);
			mScore3 = int.Parse(score3String);
			mScore4 = int.Parse(score4String);
			mScore5 = int.Parse(score5String);
			mScore6 = int.Parse(score6String);
			mScore7 = int.Parse(score7String);
			mScore8 = int.Parse(score8String);
			mScore9 = int.Parse(score9String);

			// Final messages
			Debug.Log("Configuration loaded from file" + mLanguageID.ToString());
		}
		else
		{
			// Same default set as the catch block in LoadConfig and as ResetConfigurationAndSave:
			// Spanish, both volumes at 0.3, no nickname or password, kid mode off, codes "0", and
			// a fixed score table descending from 150 to 10.
			Debug.Log("Configuration file not found. Loading default values");
			// Default Values
			mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
			effectsVolume = 0.3f;
			musicVolume = 0.3f;

			mNickname = PlayerManager.NICKNAME_INVALID;
			mPass = "";
			mAdditionalInfo = "";
			mKidMode = 0;

			mRankCode = "0";
			mPointsNextCode = "0";
			mTable0 = "Albert";
			mTable1 = "MarieTheB35t";
			mTable2 = "Niels01";
			mTable3 = "SerVET";
			mTable4 = "NikoT1856";
			mTable5 = "SirISAAC";
			mTable6 = "Blaise";
			mTable7 = "StephenRulez";
			mTable8 = "Arist";
			mTable9 = "ZZZ";
			mScore0 = 150;
			mScore1 = 120;
			mScore2 = 120;
			mScore3 = 100;
			mScore4 = 40;
			mScore5 = 30;
			mScore6 = 20;
			mScore7 = 10;
			mScore8 = 10;
			mScore9 = 10;
		}
	}

	/// <summary>
	/// Reads persistentDataPath/XML/Settings.xml, the file SaveConfig writes. Reading and all
	/// parsing sit inside one try block, so a missing file, malformed XML or an unparsable number
	/// all land in the catch block.
	/// </summary>
	private void LoadConfig()
	{
		string languageString = "";

		string effectsVolumeString = "0.0f";
		string musicVolumeString = "0.0f";
		string nicknameString = PlayerManager.NICKNAME_INVALID;
		string passString = "";
		string additionalInfoString = "";
		string kidModeString = "0";

		string rankCodeString = "";
		string pointsNextCodeString = "";
		string table0String = "";
		string table1String = "";
		string table2String = "";
		string table3String = "";
		string table4String = "";
		string table5String = "";
		string table6String = "";
		string table7String = "";
		string table8String = "";
		string table9String = "";
		string score0String = "";
		string score1String = "";
		string score2String = "";
		string score3String = "";
		string score4String = "";
		string score5String = "";
		string score6String = "";
		string score7String = "";
		string score8String = "";
		string score9String = "";

		string path = "XML/Settings.xml";

		// Default reader settings.
		XmlReaderSettings settings = new XmlReaderSettings();

		// Read in settings
		try
		{
			// Path.Combine joins the persistent folder and the relative path with the platform
			// separator.
			using (XmlReader reader = XmlReader.Create(Path.Combine(Application.persistentDataPath, path), settings))
			{
				while (reader.Read())
				{
					if(reader.Name == "Configurations")
					{
						if(reader.HasAttributes)
						{
							languageString = reader.GetAttribute("language");
		
							effectsVolumeString = reader.GetAttribute("effectsVolume");
							musicVolumeString = reader.GetAttribute("musicVolume");
							nicknameString = reader.GetAttribute("nk");
							passString = reader.GetAttribute("ps");
							additionalInfoString = reader.GetAttribute("ai");
							kidModeString = reader.GetAttribute("km");
							rankCodeString = reader.GetAttribute("rk");
							pointsNextCodeString = reader.GetAttribute("nx");
							table0String = reader.GetAttribute("t0");
							table1String = reader.GetAttribute("t1");
							table2String = reader.GetAttribute("t2");
							table3String = reader.GetAttribute("t3");
							table4String = reader.GetAttribute("t4");
							table5String = reader.GetAttribute("t5");
							table6String = reader.GetAttribute("t6");
							table7String = reader.GetAttribute("t7");
							table8String = reader.GetAttribute("t8");
							table9String = reader.GetAttribute("t9");
							score0String = reader.GetAttribute("s0");
							score1String = reader.GetAttribute("s1");
							score2String = reader.GetAttribute("s2");
							score3String = reader.GetAttribute("s3");
							score4String = reader.GetAttribute("s4");
							score5String = reader.GetAttribute("s5");
							score6String = reader.GetAttribute("s6");
							score7String = reader.GetAttribute("s7");
							score8String = reader.GetAttribute("s8");
							score9String = reader.GetAttribute("s9");
						}
					}
				}

				// Runs after the whole document has been read, so it uses the last Configurations
				// element's values.
				switch(languageString)
				{
					case "LANGUAGE_ID_ENGLISH":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH;
						break;
					case "LANGUAGE_ID_SPANISH":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
						break;
					case "LANGUAGE_ID_FRENCH":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_FRENCH;
						break;
					case "LANGUAGE_ID_ARAGONESE":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_ARAGONESE;
						break;
					case "LANGUAGE_ID_BASQUE":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_BASQUE;
						break;
					case "LANGUAGE_ID_GALICIAN":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_GALICIAN;
						break;
					case "LANGUAGE_ID_GERMAN":
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_GERMAN;
						break;
					default:
						mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
						break;
				}
				// Same comma-to-dot step as in LoadConfigEditor.
				effectsVolume = float.Parse(effectsVolumeString.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat);
				musicVolume = float.Parse(musicVolumeString.Replace(",", "."), CultureInfo.InvariantCulture.NumberFormat);
				mNickname = nicknameString;
				mPass = passString == "" ? "" : Decrypt(passString);
				mAdditionalInfo = additionalInfoString;
				mKidMode = int.Parse(kidModeString);
				
				mRankCode = rankCodeString;
				mPointsNextCode = pointsNextCodeString;
				mTable0 = table0String;
				mTable1 = table1String;
				mTable2 = table2String;
				mTable3 = table3String;
				mTable4 = table4String;
				mTable5 = table5String;
				mTable6 = table6String;
				mTable7 = table7String;
				mTable8 = table8String;
				mTable9 = table9String;
				mScore0 = int.Parse(score0String);
				mScore1 = int.Parse(score1String);
				mScore2 = int.Parse(score2String);
				mScore3 = int.Parse(score3String);
				mScore4 = int.Parse(score4String);
				mScore5 = int.Parse(score5String);
				mScore6 = int.Parse(score6String);
				mScore7 = int.Parse(score7String);
				mScore8 = int.Parse(score8String);
				mScore9 = int.Parse(score9String);
				
				// Final messages
				Debug.Log("Configuration loaded from file" + mLanguageID.ToString());
			}
        }
        catch (Exception e)
        {
            // The catch block reassigns every field, so a failure halfway through parsing leaves
            // no mix of file values and earlier values.
            Debug.LogError("There was an error loading XML file" + e);
			Debug.Log("Configuration file not found. Loading default values");
			// Default Values
			mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
			effectsVolume = 0.3f;
			musicVolume = 0.3f;
			
			mNickname = PlayerManager.NICKNAME_INVALID;
			mPass = "";
			mAdditionalInfo = "";
			mKidMode = 0;
			
			mRankCode = "0";
			mPointsNextCode = "0";
			mTable0 = "Albert";
			mTable1 = "MarieTheB35t";
			mTable2 = "Niels01";
			mTable3 = "SerVET";
			mTable4 = "NikoT1856";
			mTable5 = "SirISAAC";
			mTable6 = "Blaise";
			mTable7 = "StephenRulez";
			mTable8 = "Arist";
			mTable9 = "ZZZ";
			mScore0 = 150;
			mScore1 = 120;
			mScore2 = 120;
			mScore3 = 100;
			mScore4 = 40;
			mScore5 = 30;
			mScore6 = 20;
			mScore7 = 10;
			mScore8 = 10;
			mScore9 = 10;
        }
	}

	/// <summary>
	/// Calls through the singleton instance, not this. Platforms in neither list save nothing.
	/// </summary>
	public void SaveConfiguration()
	{
		if(IsCurrentPlatformRelease())
		{
			Singleton<ConfigurationManager>.GetInstance().SaveConfig();
		}
		else if(IsCurrentPlatformEditor())
		{
			Singleton<ConfigurationManager>.GetInstance().SaveConfigEditor();
		}
	}

	/// <summary>
	/// Resets every field to the load defaults, lets ScoreManager re-import its entries while the
	/// fields hold those defaults, then saves. The save refreshes volumes, nickname, password,
	/// extra info, kid mode and rank codes from the live managers, so the file gets their current
	/// values rather than these defaults. The language, and the table outside arcade mode, do keep
	/// the reset values.
	/// </summary>
	public void ResetConfigurationAndSave()
	{
		mLanguageID = ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH;
		effectsVolume = 0.3f;
		musicVolume = 0.3f;
		
		mNickname = PlayerManager.NICKNAME_INVALID;
		mPass = "";
		mAdditionalInfo = "";
		mKidMode = 0;
		
		mRankCode = "0";
		mPointsNextCode = "0";
		mTable0 = "Albert";
		mTable1 = "MarieTheB35t";
		mTable2 = "Niels01";
		mTable3 = "SerVET";
		mTable4 = "NikoT1856";
		mTable5 = "SirISAAC";
		mTable6 = "Blaise";
		mTable7 = "StephenRulez";
		mTable8 = "Arist";
		mTable9 = "ZZZ";
		mScore0 = 150;
		mScore1 = 120;
		mScore2 = 120;
		mScore3 = 100;
		mScore4 = 40;
		mScore5 = 30;
		mScore6 = 20;
		mScore7 = 10;
		mScore8 = 10;
		mScore9 = 10;
		
		// The argument's meaning is defined in ScoreManager; the call comes after the resets and
		// before the save.
		Singleton<ScoreManager>.GetInstance().ImportScoreEntriesAndReturnPlayerIndex(true);

		SaveConfiguration();
	}

	/// <summary>
	/// Writes into the project's Assets/Resources/XML folder, which is where LoadConfigEditor's
	/// Resources.Load looks.
	/// </summary>
	private void SaveConfigEditor()
	{
		Debug.Log("Saving Configuration!");

		// Each save overwrites the loaded values with what SoundManager holds now.
		effectsVolume = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_EFFECTS);
		musicVolume = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_MUSIC);
		mNickname = Singleton<PlayerManager>.GetInstance().GetLocalPlayerNickname();
		mPass = Singleton<PlayerManager>.GetInstance().GetLocalPlayerPass();
		mAdditionalInfo = Singleton<PlayerManager>.GetInstance().GetLocalPlayerAdditionalInfo();
		// Stored as 1 or 0, matching the km attribute that both loaders parse with int.Parse.
		mKidMode = Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled() ? 1 : 0;

		mRankCode = Singleton<ScoreManager>.GetInstance().GetLocalRankAsString();
		mPointsNextCode = Singleton<ScoreManager>.GetInstance().GetPointsToNextRankAsString();
		// Outside arcade mode, the table keeps whatever was loaded or reset and is written back
		// unchanged.
		if(IS_ARCADE_MODE_ENABLED)
		{
			// Rows are read by index 0 to 9, so ScoreManager must hold at least ten entries here.
			mTable0 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(0).mName;
			mTable1 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(1).mName;
			mTable2 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(2).mName;
			mTable3 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(3).mName;
			mTable4 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(4).mName;
			mTable5 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(5).mName;
			mTable6 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(6).mName;
			mTable7 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(7).mName;
			mTable8 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(8).mName;
			mTable9 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(9).mName;
			mScore0 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(0).mScore;
			mScore1 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(1).mScore;
			mScore2 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(2).mScore;
			mScore3 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(3).mScore;
			mScore4 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(4).mScore;
			mScore5 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(5).mScore;
			mScore6 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(6).mScore;
			mScore7 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(7).mScore;
			mScore8 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(8).mScore;
			mScore9 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(9).mScore;
		}
		
		Debug.Log(mLanguageID);
		
		string filePathAndName = "Settings.xml";
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		// Puts each attribute on its own line.
		settings.NewLineOnAttributes = true;
		
		// XmlWriter.Create overwrites an existing file at this path.
		using (XmlWriter writer = XmlWriter.Create(Application.dataPath + "/Resources/" + "XML/" + filePathAndName, settings))
		{
			writer.WriteStartDocument();
			
			writer.WriteStartElement("Configurations");
			writer.WriteAttributeString("language", mLanguageID.ToString());
			// ToString uses the current culture, so the comma is swapped for a dot to keep the
			// file readable by the invariant parse on load.
			writer.WriteAttributeString("effectsVolume", effectsVolume.ToString().Replace(",", "."));
			writer.WriteAttributeString("musicVolume", musicVolume.ToString().Replace(",", "."));
			writer.WriteAttributeString("nk", mNickname);
			// An empty password is written as empty and is not encoded, which mirrors the empty
			// check on load.
			writer.WriteAttributeString("ps", mPass == "" ? "" : Encrypt(mPass));
			writer.WriteAttributeString("ai", mAdditionalInfo);
			writer.WriteAttributeString("km", mKidMode.ToString());

			writer.WriteAttributeString("rk", mRankCode);
			writer.WriteAttributeString("nx", mPointsNextCode);
			writer.WriteAttributeString("t0", mTable0);
			writer.WriteAttributeString("t1", mTable1);
			writer.WriteAttributeString("t2", mTable2);
			writer.WriteAttributeString("t3", mTable3);
			writer.WriteAttributeString("t4", mTable4);
			writer.WriteAttributeString("t5", mTable5);
			writer.WriteAttributeString("t6", mTable6);
			writer.WriteAttributeString("t7", mTable7);
			writer.WriteAttributeString("t8", mTable8);
			writer.WriteAttributeString("t9", mTable9);
			writer.WriteAttributeString("s0", mScore0.ToString());
			writer.WriteAttributeString("s1", mScore1.ToString());
			writer.WriteAttributeString("s2", mScore2.ToString());
			writer.WriteAttributeString("s3", mScore3.ToString());
			writer.WriteAttributeString("s4", mScore4.ToString());
			writer.WriteAttributeString("s5", mScore5.ToString());
			writer.WriteAttributeString("s6", mScore6.ToString());
			writer.WriteAttributeString("s7", mScore7.ToString());
			writer.WriteAttributeString("s8", mScore8.ToString());
			writer.WriteAttributeString("s9", mScore9.ToString());
			writer.WriteEndElement();
			
			writer.WriteEndDocument();
		}
	}

	/// <summary>
	/// Same refresh-then-write steps as SaveConfigEditor, but aimed at
	/// persistentDataPath/XML/Settings.xml, the file LoadConfig reads.
	/// </summary>
	private void SaveConfig()
	{
		Debug.Log("Saving Configuration!");

		effectsVolume = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_EFFECTS);
		musicVolume = Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_MUSIC);
		mNickname = Singleton<PlayerManager>.GetInstance().GetLocalPlayerNickname();
		mPass = Singleton<PlayerManager>.GetInstance().GetLocalPlayerPass();
		mAdditionalInfo = Singleton<PlayerManager>.GetInstance().GetLocalPlayerAdditionalInfo();
		mKidMode = Singleton<QuestionGroupManager>.GetInstance().IsKidModeEnabled() ? 1 : 0;
		
		mRankCode = Singleton<ScoreManager>.GetInstance().GetLocalRankAsString();
		mPointsNextCode = Singleton<ScoreManager>.GetInstance().GetPointsToNextRankAsString();
		if(IS_ARCADE_MODE_ENABLED)
		{
			mTable0 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(0).mName;
			mTable1 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(1).mName;
			mTable2 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(2).mName;
			mTable3 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(3).mName;
			mTable4 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(4).mName;
			mTable5 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(5).mName;
			mTable6 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(6).mName;
			mTable7 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(7).mName;
			mTable8 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(8).mName;
			mTable9 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(9).mName;
			mScore0 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(0).mScore;
			mScore1 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(1).mScore;
			mScore2 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(2).mScore;
			mScore3 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(3).mScore;
			mScore4 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(4).mScore;
			mScore5 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(5).mScore;
			mScore6 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(6).mScore;
			mScore7 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(7).mScore;
			mScore8 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(8).mScore;
			mScore9 = Singleton<ScoreManager>.GetInstance().GetScoreEntry(9).mScore;
		}

		Debug.Log(mLanguageID);
		
		string filePathAndName = "XML/Settings.xml";

		// The XML folder is created first because XmlWriter.Create does not create missing
		// directories.
		DirectoryInfo dir = new DirectoryInfo(Application.persistentDataPath + "/XML");
		if(!dir.Exists)
		{
			dir.Create();
		}
		
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.NewLineOnAttributes = true;

		using (XmlWriter writer = XmlWriter.Create(Path.Combine(Application.persistentDataPath, filePathAndName), settings))
		{
			writer.WriteStartDocument();
			
			writer.WriteStartElement("Configurations");
			writer.WriteAttributeString("language", mLanguageID.ToString());
			// Same comma-to-dot swap as in the editor save.
			writer.WriteAttributeString("effectsVolume", effectsVolume.ToString().Replace(",", "."));
			writer.WriteAttributeString("musicVolume", musicVolume.ToString().Replace(",", "."));
			writer.WriteAttributeString("nk", mNickname);
			writer.WriteAttributeString("ps", mPass == "" ? "" : Encrypt(mPass));
			writer.WriteAttributeString("ai", mAdditionalInfo);
			writer.WriteAttributeString("km", mKidMode.ToString());
		
			writer.WriteAttributeString("rk", mRankCode);
			writer.WriteAttributeString("nx", mPointsNextCode);
			writer.WriteAttributeString("t0", mTable0);
			writer.WriteAttributeString("t1", mTable1);
			writer.WriteAttributeString("t2", mTable2);
			writer.WriteAttributeString("t3", mTable3);
			writer.WriteAttributeString("t4", mTable4);
			writer.WriteAttributeString("t5", mTable5);
			writer.WriteAttributeString("t6", mTable6);
			writer.WriteAttributeString("t7", mTable7);
			writer.WriteAttributeString("t8", mTable8);
			writer.WriteAttributeString("t9", mTable9);
			writer.WriteAttributeString("s0", mScore0.ToString());
			writer.WriteAttributeString("s1", mScore1.ToString());
			writer.WriteAttributeString("s2", mScore2.ToString());
			writer.WriteAttributeString("s3", mScore3.ToString());
			writer.WriteAttributeString("s4", mScore4.ToString());
			writer.WriteAttributeString("s5", mScore5.ToString());
			writer.WriteAttributeString("s6", mScore6.ToString());
			writer.WriteAttributeString("s7", mScore7.ToString());
			writer.WriteAttributeString("s8", mScore8.ToString());
			writer.WriteAttributeString("s9", mScore9.ToString());
			writer.WriteEndElement();
			
			writer.WriteEndDocument();
		}
	}

	/// <summary>
	/// Takes the SoundManager volume enum as an int. Any other value returns 0.
	/// </summary>
	public float GetVolume(int volumeID)
	{
		float retValue = 0f;

		switch(volumeID)
		{
			case (int)SoundManager.VolumeID.VOLUME_ID_EFFECTS:
				retValue = effectsVolume;
				break;
			case (int)SoundManager.VolumeID.VOLUME_ID_MUSIC:
				retValue = musicVolume;
				break;
		}

		return retValue;
	}

	public string GetNickname()
	{
		return mNickname;
	}

	public string GetPass()
	{
		return mPass;
	}

	public string GetAdditionalInfo()
	{
		return mAdditionalInfo;
	}

	public bool IsKidModeEnabled()
	{
		// Any nonzero stored value counts as enabled.
		return mKidMode != 0;
	}

	public string GetRankCode()
	{
		return mRankCode;
	}

	public string GetPointsToNextCode()
	{
		return mPointsNextCode;
	}

	/// <summary>
	/// Indexes 0 to 9 map to the ten name fields. Any other index returns an empty string.
	/// </summary>
	public string GetArcadeTableName(int index)
	{
		string posValue = string.Empty;

		switch(index)
		{
			case 0:
				posValue = mTable0;
				break;
			case 1:
				posValue = mTable1;
				break;
			case 2:
				posValue = mTable2;
				break;
			case 3:
				posValue = mTable3;
				break;
			case 4:
				posValue = mTable4;
				break;
			case 5:
				posValue = mTable5;
				break;
			case 6:
				posValue = mTable6;
				break;
			case 7:
				posValue = mTable7;
				break;
			case 8:
				posValue = mTable8;
				break;
			case 9:
				posValue = mTable9;
				break;
		}
		
		return posValue;
	}

	/// <summary>
	/// Same index mapping as GetArcadeTableName. Any other index returns 0.
	/// </summary>
	public int GetArcadeTableScore(int index)
	{
		int posValue = 0;

		switch(index)
		{
			case 0:
				posValue = mScore0;
				break;
			case 1:
				posValue = mScore1;
				break;
			case 2:
				posValue = mScore2;
				break;
			case 3:
				posValue = mScore3;
				break;
			case 4:
				posValue = mScore4;
				break;
			case 5:
				posValue = mScore5;
				break;
			case 6:
				posValue = mScore6;
				break;
			case 7:
				posValue = mScore7;
				break;
			case 8:
				posValue = mScore8;
				break;
			case 9:
				posValue = mScore9;
				break;
		}
		
		return posValue;
	}

	/// <summary>
	/// Unity editor platforms on Windows, macOS and Linux; these use the Resources-asset load and
	/// save path.
	/// </summary>
	public bool IsCurrentPlatformEditor()
	{
		return (Application.platform == RuntimePlatform.WindowsEditor ||
		        Application.platform == RuntimePlatform.OSXEditor ||
		        Application.platform == RuntimePlatform.LinuxEditor);
	}

	/// <summary>
	/// Desktop players plus Android and iOS. A platform in neither this list nor the editor list
	/// neither loads nor saves.
	/// </summary>
	public bool IsCurrentPlatformRelease()
	{
		return (Application.platform == RuntimePlatform.WindowsPlayer ||
		        Application.platform == RuntimePlatform.OSXPlayer ||
		        Application.platform == RuntimePlatform.LinuxPlayer ||
		        Application.platform == RuntimePlatform.Android ||
		        Application.platform == RuntimePlatform.IPhonePlayer);
	}

	/// <summary>
	/// True for every language except French and Basque. Those two get it only when the static
	/// override is true. For example, Basque with the override false returns false.
	/// </summary>
	public bool IsTournamentCurieEnabled()
	{
		return (mLanguageID != ConfigurationManager.LanguageID.LANGUAGE_ID_FRENCH && mLanguageID != ConfigurationManager.LanguageID.LANGUAGE_ID_BASQUE) || IS_TOURNAMENT_CURIE_ENABLED_FOR_FRENCH_AND_BASQUE;
	}

	/// <summary>
	/// Each character found in map is replaced by the character 39 positions further on, wrapping
	/// at 78. For example, a character first found at index 50 becomes map[(50 + 39) % 78] =
	/// map[11]. Characters absent from map pass through unchanged, and null is treated as an empty
	/// string.
	/// </summary>
	private string Encrypt(string text) {
		string map = "QDXkW<_(V?cqK.lJ>-*y&zv9prf8biYCFeMxBm6ZnG3H4OuS1UaI5TwtoA#Rs!,7d2@L^gNhj)EP$0";
		char[] cipher = (text ?? string.Empty).ToCharArray();
		for (int i = 0; i < cipher.Length; i++) {
			// IndexOf returns the first occurrence, or -1 when the character is absent.
			int index = map.IndexOf(cipher[i]);
			cipher[i] = index < 0 ? cipher[i] : map[(index + 39) % 78];
		}
		return new string(cipher);
	}

	/// <summary>
	/// Applies the same +39 shift as Encrypt. Two shifts add 78, so an index i below 78 returns to
	/// (i + 78) % 78 = i, provided the shifted character first appears at its shifted position. For
	/// example, index 5 goes to 44 and then back to (44 + 39) % 78 = 5.
	/// </summary>
	private string Decrypt(string text) {
		string map = "QDXkW<_(V?cqK.lJ>-*y&zv9prf8biYCFeMxBm6ZnG3H4OuS1UaI5TwtoA#Rs!,7d2@L^gNhj)EP$0";
		char[] cipher = (text ?? string.Empty).ToCharArray();
		for (int i = 0; i < cipher.Length; i++) {
			int index = map.IndexOf(cipher[i]);
			// Uses the same table and shift as Encrypt; changing either map or the 39 and 78
			// constants in only one of the two methods makes saved passwords load wrong.
			cipher[i] = index < 0 ? cipher[i] : map[(index + 39) % 78];
		}
		return new string(cipher);
	}
}
