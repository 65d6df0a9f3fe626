/*
 * Loads the interface strings for the language set in ConfigurationManager from an XML TextAsset
 * under Resources, and keeps a fixed table of names for online games. Both tables are plain lists
 * indexed by enum ordinal: GetText reads mTexts at the position of a TextID, and GetGameLabel and
 * GetRandomGameLabel read mGameLabels the same way. The constructor fills both, texts first, so
 * ConfigurationManager must already answer GetLanguageID when this singleton is built. LoadTexts
 * is public and rebuilds the text list in place, so it can run again after the language changes.
 * Version strings are built by reversing character literals.
 */
using System.IO;
using System.Xml;
using UnityEngine;

public class TextManager : Singleton<TextManager> {
	/// <summary>
	/// Each value's ordinal is the position of its string in mTexts, which is the order of the
	/// LocalizedText elements in the language file. Every language file must list its elements in
	/// exactly this order, and a new ID placed between existing ones shifts all later lookups
	/// unless every file gets an element at the same place. TEXT_ID_NONE, at 0, reads the first
	/// element, and TEXT_IDS is only the count, used as list capacity.
	/// </summary>
	public enum TextID {
		TEXT_ID_NONE = 0,

		TEXT_ID_MENU,

		TEXT_ID_LANGUAGE_EN,
		TEXT_ID_LANGUAGE_ES,
		TEXT_ID_LANGUAGE_FR,
		TEXT_ID_LANGUAGE_AR,
		TEXT_ID_LANGUAGE_EU,
		TEXT_ID_LANGUAGE_GA,

		TEXT_ID_GENERAL_ACCEPT,
		TEXT_ID_GENERAL_CANCEL,
		TEXT_ID_GENERAL_CONTINUE,
		TEXT_ID_GENERAL_BACK,
		TEXT_ID_GENERAL_RESTART,
		TEXT_ID_GENERAL_EXIT,

		TEXT_ID_MENU_MAIN_SINGLE,
		TEXT_ID_MENU_MAIN_MULTIPLAYER,
		TEXT_ID_MENU_MAIN_TEST,
		TEXT_ID_MENU_MAIN_RANKING,
		TEXT_ID_MENU_MAIN_OPTIONS,
		TEXT_ID_MENU_MAIN_QUIT,
		TEXT_ID_MENU_MAIN_PRESS_FOR_ASSISTED_MODE,
		TEXT_ID_MENU_MAIN_ASSISTED_MODE,
		TEXT_ID_MENU_MAIN_PRESS_FOR_JUNIOR_MODE,
		TEXT_ID_MENU_MAIN_JUNIOR_MODE,

		TEXT_ID_MENU_MULTIPLAYER_TITLE,
		TEXT_ID_MENU_MULTIPLAYER_TYPE,
		TEXT_ID_MENU_MULTIPLAYER_LOCAL_MULTIPLAYER,
		TEXT_ID_MENU_MULTIPLAYER_LOCAL,
		TEXT_ID_MENU_MULTIPLAYER_ONLINE_MULTIPLAYER,
		TEXT_ID_MENU_MULTIPLAYER_ONLINE,
		TEXT_ID_MENU_MULTIPLAYER_NUMBER,

		TEXT_ID_MENU_LOGIN_TITLE,
		TEXT_ID_MENU_LOGIN_NICKNAME,
		TEXT_ID_MENU_LOGIN_ADDITIONAL_INFO,
		TEXT_ID_MENU_LOGIN_PASSWORD,
		TEXT_ID_MENU_LOGIN_SIGN_IN,
		TEXT_ID_MENU_LOGIN_INVALID_PASSWORD,
		TEXT_ID_MENU_LOGIN_WARNING_ANONYMOUS,
		TEXT_ID_MENU_LOGIN_ANONYMOUS,

		TEXT_ID_MENU_ONLINE_TITLE,
		TEXT_ID_MENU_ONLINE_GLOBAL_COMPETITION,
		TEXT_ID_MENU_ONLINE_TOURNAMENT,
		TEXT_ID_MENU_ONLINE_GYMKHANA,
		TEXT_ID_MENU_ONLINE_LEADERBOARD,
		TEXT_ID_MENU_ONLINE_SIGN_OUT,

		TEXT_ID_MENU_LOBBY_TITLE,
		TEXT_ID_MENU_LOBBY_CREATE_GAME,
		TEXT_ID_MENU_LOBBY_GAMES_AVAILABLE,
		TEXT_ID_MENU_LOBBY_REGION,
		TEXT_ID_MENU_LOBBY_JOIN,
		TEXT_ID_MENU_LOBBY_NO_GAMES,

		TEXT_ID_MENU_LOBBY_TOURNAMENT_WINNERS,
		TEXT_ID_MENU_LOBBY_TIME_LEFT,
		TEXT_ID_MENU_LOBBY_HOURS,
		TEXT_ID_MENU_LOBBY_MINUTES,

		TEXT_ID_ONLINE_LOADING_TITLE,
		TEXT_ID_ONLINE_LOADING_GAME,
		TEXT_ID_ONLINE_LOADING_PLAYERS,
		TEXT_ID_ONLINE_LOADING_COUNTDOWN,
		TEXT_ID_ONLINE_LOADING_RESIGN,

		TEXT_ID_MENU_TEST_TITLE,
		TEXT_ID_MENU_TEST_SELECTION,
		TEXT_ID_MENU_TEST_WARNING,
		TEXT_ID_MENU_TEST_CODE_NEEDED,
		TEXT_ID_MENU_TEST_SECRET_CODE,
		TEXT_ID_MENU_TEST_OR_SECRET_CODE,
		TEXT_ID_MENU_TEST_TYPE_BRONZE,
		TEXT_ID_MENU_TEST_TYPE_SILVER,
		TEXT_ID_MENU_TEST_TYPE_GOLD,
		TEXT_ID_MENU_TEST_TYPE_PLATINUM,
		TEXT_ID_MENU_TEST_TYPE_DIAMOND,
		TEXT_ID_MENU_TEST_TYPE_KID,

		TEXT_ID_MENU_RANKING_TITLE,
		TEXT_ID_MENU_RANKING_LOADING,
		TEXT_ID_MENU_RANKING_LOADING_RANKING,

		TEXT_ID_REGION_WORLD,
		TEXT_ID_REGION_EUROPE,
		TEXT_ID_REGION_ASIA,
		TEXT_ID_REGION_NORTH_AMERICA,
		TEXT_ID_REGION_SOUTH_AMERICA,
		TEXT_ID_REGION_OCEANIA,
		TEXT_ID_REGION_AFRICA,
		TEXT_ID_REGION_ANTARCTICA,

		TEXT_ID_MENU_OPTIONS_TITLE,
		TEXT_ID_MENU_OPTIONS_LANGUAGE,
		TEXT_ID_MENU_OPTIONS_MUSIC_VOLUME,
		TEXT_ID_MENU_OPTIONS_EFFECTS_VOLUME,
		TEXT_ID_MENU_OPTIONS_CREDITS,

		TEXT_ID_MENU_CREDITS_TITLE,
		TEXT_ID_MENU_CREDITS_MAIN,
		TEXT_ID_MENU_CREDITS_SECONDARY,
		TEXT_ID_MENU_CREDITS_ADDITIONAL,
		TEXT_ID_MENU_CREDITS_MUSIC,
		TEXT_ID_MENU_CREDITS_THEMES_COMPOSED_BY,
		TEXT_ID_MENU_CREDITS_THANKS,

		TEXT_ID_QUIZ_CATEGORY,
		TEXT_ID_QUIZ_LAUNCHING_TEST,
		TEXT_ID_QUIZ_START_GAME_QUESTION,
		TEXT_ID_QUIZ_NEXT_TURN,
		TEXT_ID_QUIZ_PLAYER_INITIAL,
		TEXT_ID_QUIZ_QUESTION_AUTHOR,
		TEXT_ID_QUIZ_DETAILED_ANSWER,
		TEXT_ID_QUIZ_FINAL_RESULT,
		TEXT_ID_QUIZ_HIT_RATE,
		TEXT_ID_QUIZ_AVERAGE_RESPONSE_TIME,
		TEXT_ID_QUIZ_WINNER,
		TEXT_ID_QUIZ_QUIT_GAME_QUESTION,
		TEXT_ID_QUIZ_QUESTIONS_LEFT,
		TEXT_ID_QUIZ_SECONDS,

		TEXT_ID_QUIZ_LEVEL_UP,
		TEXT_ID_QUIZ_POINTS_TO_NEXT_LEVEL,

		TEXT_ID_QUIZ_SECRET_CODE,

		TEXT_ID_QUIZ_FINISH_TEST,

		TEXT_ID_QUIZ_WAITING_REST_PLAYERS,

		TEXT_ID_LANGUAGE_DE,

		TEXT_ID_MENU_TEST_CODE_ENTERED,
		TEXT_ID_QUIZ_CATEGORY_INITIAL,
		TEXT_ID_MENU_MULTIPLAYER_LOBBY_TITLE_JUNIOR,
		TEXT_ID_MENU_MULTIPLAYER_LOBBY_TITLE_KID,
		TEXT_ID_MENU_MULTIPLAYER_LOBBY_BUTTON_JUNIOR,
		TEXT_ID_MENU_MULTIPLAYER_LOBBY_BUTTON_KID,
		TEXT_IDS
	};

	/// <summary>
	/// Interface strings for the current language, one per LocalizedText element in file order,
	/// holding nothing until LoadTexts succeeds.
	/// </summary>
	private System.Collections.Generic.List<string> mTexts;

	/// <summary>
	/// Ordinals into mGameLabels. GAME_LABEL_NONE is -1 and has no slot, and GAME_LABELS is the
	/// count, 69 (26 scientist names, three groups of eleven gymkhana labels, Eddington and nine tournament games), so
	/// neither may be passed to GetGameLabel.
	/// </summary>
	public enum GameLabel {
		GAME_LABEL_NONE = -1,

		GAME_LABEL_0 = 0,
		GAME_LABEL_1,
		GAME_LABEL_2,
		GAME_LABEL_3,
		GAME_LABEL_4,
		GAME_LABEL_5,
		GAME_LABEL_6,
		GAME_LABEL_7,
		GAME_LABEL_8,
		GAME_LABEL_9,
		GAME_LABEL_10,
		GAME_LABEL_11,
		GAME_LABEL_12,
		GAME_LABEL_13,
		GAME_LABEL_14,
		GAME_LABEL_15,
		GAME_LABEL_16,
		GAME_LABEL_17,
		GAME_LABEL_18,
		GAME_LABEL_19,
		GAME_LABEL_20,
		GAME_LABEL_21,
		GAME_LABEL_22,
		GAME_LABEL_23,
		GAME_LABEL_24,
		GAME_LABEL_25,

		GAME_LABEL_GYMKHANA_STD,
		GAME_LABEL_GYMKHANA_STD_1,
		GAME_LABEL_GYMKHANA_STD_2,
		GAME_LABEL_GYMKHANA_STD_3,
		GAME_LABEL_GYMKHANA_STD_4,
		GAME_LABEL_GYMKHANA_STD_5,
		GAME_LABEL_GYMKHANA_STD_6,
		GAME_LABEL_GYMKHANA_STD_7,
		GAME_LABEL_GYMKHANA_STD_8,
		GAME_LABEL_GYMKHANA_STD_9,
		GAME_LABEL_GYMKHANA_STD_10,

		GAME_LABEL_GYMKHANA_ODS,
		GAME_LABEL_GYMKHANA_ODS_1,
		GAME_LABEL_GYMKHANA_ODS_2,
		GAME_LABEL_GYMKHANA_ODS_3,
		GAME_LABEL_GYMKHANA_ODS_4,
		GAME_LABEL_GYMKHANA_ODS_5,
		GAME_LABEL_GYMKHANA_ODS_6,
		GAME_LABEL_GYMKHANA_ODS_7,
		GAME_LABEL_GYMKHANA_ODS_8,
		GAME_LABEL_GYMKHANA_ODS_9,
		GAME_LABEL_GYMKHANA_ODS_10,

		GAME_LABEL_GYMKHANA_FEM,
		GAME_LABEL_GYMKHANA_FEM_1,
		GAME_LABEL_GYMKHANA_FEM_2,
		GAME_LABEL_GYMKHANA_FEM_3,
		GAME_LABEL_GYMKHANA_FEM_4,
		GAME_LABEL_GYMKHANA_FEM_5,
		GAME_LABEL_GYMKHANA_FEM_6,
		GAME_LABEL_GYMKHANA_FEM_7,
		GAME_LABEL_GYMKHANA_FEM_8,
		GAME_LABEL_GYMKHANA_FEM_9,
		GAME_LABEL_GYMKHANA_FEM_10,

		GAME_LABEL_EDDINGTON,

		GAME_LABEL_AQUACLISM,
		GAME_LABEL_TSUNAMI_BLITZ,
		GAME_LABEL_TSUNAMI_BLITZ_SALVAGE,
		GAME_LABEL_SCUBA_SWIM_CHALLENGE,
		GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA,
		GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA,
		GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS,
		GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING,
		GAME_LABEL_TUBE_TUMBLER_EXPRESS,

		GAME_LABELS
	};
	/// <summary>
	/// Game names indexed by GameLabel ordinal, filled once by LoadGameLabels from the constructor
	/// and not reloaded when the language changes.
	/// </summary>
	private System.Collections.Generic.List<string> mGameLabels;

	public TextManager() : base() {
		// Capacity only: the list starts empty, and an index exists only once LoadTexts has added
		// it.
		mTexts = new System.Collections.Generic.List<string>((int)TextID.TEXT_IDS);
		LoadTexts();

		// LoadGameLabels first pads this list to its full length so its indexed assignments have
		// slots to write to.
		mGameLabels = new System.Collections.Generic.List<string>((int)GameLabel.GAME_LABELS);
		LoadGameLabels();
	}

	/// <summary>
	/// Direct index lookup with no fallback: an ID at or past the number of strings loaded, for
	/// example when a language file has fewer elements or loading failed, throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public string GetText(TextID index) {
		return mTexts[(int)index];
	}

	/// <summary>
	/// Picks the resource path from the configured language, parses it with a forward-only
	/// XmlReader, and appends the value attribute of each LocalizedText element in document order.
	/// </summary>
	public void LoadTexts() {
		try {
			string xmlName = "";
			// Seven languages map to a resource path; any other LanguageID leaves xmlName empty.
			if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH) {
				xmlName = "XML/TextsEN";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH) {
				xmlName = "XML/TextsES";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_FRENCH) {
				xmlName = "XML/TextsFR";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_ARAGONESE) {
				xmlName = "XML/TextsAR";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_BASQUE) {
				xmlName = "XML/TextsEU";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_GALICIAN) {
				xmlName = "XML/TextsGA";
			} else if (Singleton<ConfigurationManager>.GetInstance().GetLanguageID() == ConfigurationManager.LanguageID.LANGUAGE_ID_GERMAN) {
				xmlName = "XML/TextsDE";
			}

			// Resources.Load takes a path relative to a Resources folder, without extension; the
			// asset's text is wrapped in a StringReader so XmlReader parses it from memory.
			using (XmlReader xmlTextsReader = XmlReader.Create(new StringReader(((TextAsset)Resources.Load(xmlName, typeof(TextAsset))).text))) {
				if (xmlTextsReader != null) {
					// Cleared only after the asset is loaded and the reader created, so a failure
					// before this point keeps the previously loaded strings.
					mTexts.Clear();

					while (xmlTextsReader.Read()) {
						if ((xmlTextsReader.NodeType == XmlNodeType.Element) && (xmlTextsReader.Name == "LocalizedText")) {
							// An element without attributes adds nothing, which moves every later
							// string one TextID earlier.
							if (xmlTextsReader.HasAttributes) {
								string text = xmlTextsReader.GetAttribute("value");
								// A '~' in the file becomes a line break, so "Hit~rate" is shown
								// on two lines.
								text= text.Replace('~', '\n');
								mTexts.Add(text);
							}
						}
					}

				} else {
					Debug.LogError("Could not create XmlReader");
				}
			}
		}
			catch (System.Exception exception) {
			// Failures are only logged; mTexts keeps whatever it held when the exception was
			// thrown, so a failure mid-file leaves a partial list.
			Debug.LogError("There was an error loading XML file" + exception);
		}
	}

	private void LoadGameLabels() {
		// Adds one empty string per ordinal from 0 up to GAME_LABELS, giving 69 slots that the
		// assignments below overwrite by index.
		for (GameLabel gameLabel = GameLabel.GAME_LABEL_0; gameLabel < GameLabel.GAME_LABELS; ++gameLabel) {
			mGameLabels.Add("");
		}

		mGameLabels[(int)GameLabel.GAME_LABEL_0] = "Avogadro";
		mGameLabels[(int)GameLabel.GAME_LABEL_1] = "Bohr";
		mGameLabels[(int)GameLabel.GAME_LABEL_2] = "Curie";
		mGameLabels[(int)GameLabel.GAME_LABEL_3] = "Dalton";
		mGameLabels[(int)GameLabel.GAME_LABEL_4] = "Einstein";
		mGameLabels[(int)GameLabel.GAME_LABEL_5] = "Faraday";
		mGameLabels[(int)GameLabel.GAME_LABEL_6] = "Gibbs";
		mGameLabels[(int)GameLabel.GAME_LABEL_7] = "Hevesy";
		mGameLabels[(int)GameLabel.GAME_LABEL_8] = "Ipatieff";
		mGameLabels[(int)GameLabel.GAME_LABEL_9] = "Joliot";
		mGameLabels[(int)GameLabel.GAME_LABEL_10] = "Krebs";
		mGameLabels[(int)GameLabel.GAME_LABEL_11] = "Lavoisier";
		mGameLabels[(int)GameLabel.GAME_LABEL_12] = "Mendeleev";
		mGameLabels[(int)GameLabel.GAME_LABEL_13] = "Nobel";
		mGameLabels[(int)GameLabel.GAME_LABEL_14] = "Oersted";
		mGameLabels[(int)GameLabel.GAME_LABEL_15] = "Pasteur";
		mGameLabels[(int)GameLabel.GAME_LABEL_16] = "Paracelsus";
		mGameLabels[(int)GameLabel.GAME_LABEL_17] = "Ramon_Cajal";
		mGameLabels[(int)GameLabel.GAME_LABEL_18] = "Salas";
		mGameLabels[(int)GameLabel.GAME_LABEL_19] = "Thomson";
		mGameLabels[(int)GameLabel.GAME_LABEL_20] = "Ulloa";
		mGameLabels[(int)GameLabel.GAME_LABEL_21] = "Volta";
		mGameLabels[(int)GameLabel.GAME_LABEL_22] = "Winogradsky";
		mGameLabels[(int)GameLabel.GAME_LABEL_23] = "Xie";
		mGameLabels[(int)GameLabel.GAME_LABEL_24] = "Newton";
		mGameLabels[(int)GameLabel.GAME_LABEL_25] = "E_Cabre";

		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD] = "Gymkhana";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_1] = "Gymkhana_1";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_2] = "Gymkhana_2";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_3] = "Gymkhana_3";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_4] = "Gymkhana_4";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_5] = "Gymkhana_5";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_6] = "Gymkhana_6";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_7] = "Gymkhana_7";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_8] = "Gymkhana_8";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_9] = "Gymkhana_9";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_STD_10] = "Gymkhana_10";

		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS] = "Gymkhana_ODS";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_1] = "Gymkhana_ODS_1";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_2] = "Gymkhana_ODS_2";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_3] = "Gymkhana_ODS_3";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_4] = "Gymkhana_ODS_4";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_5] = "Gymkhana_ODS_5";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_6] = "Gymkhana_ODS_6";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_7] = "Gymkhana_ODS_7";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_8] = "Gymkhana_ODS_8";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_9] = "Gymkhana_ODS_9";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_ODS_10] = "Gymkhana_ODS_10";

		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM] = "Gymkhana_FEM";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_1] = "Gymkhana_FEM_1";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_2] = "Gymkhana_FEM_2";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_3] = "Gymkhana_FEM_3";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_4] = "Gymkhana_FEM_4";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_5] = "Gymkhana_FEM_5";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_6] = "Gymkhana_FEM_6";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_7] = "Gymkhana_FEM_7";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_8] = "Gymkhana_FEM_8";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_9] = "Gymkhana_FEM_9";
		mGameLabels[(int)GameLabel.GAME_LABEL_GYMKHANA_FEM_10] = "Gymkhana_FEM_10";

		mGameLabels[(int)GameLabel.GAME_LABEL_EDDINGTON] = "Eddington";

		mGameLabels[(int)GameLabel.GAME_LABEL_AQUACLISM] = "Aquaclism";
		mGameLabels[(int)GameLabel.GAME_LABEL_TSUNAMI_BLITZ] = "Tsunami_Blitz";
		mGameLabels[(int)GameLabel.GAME_LABEL_TSUNAMI_BLITZ_SALVAGE] = "Tsunami_Blitz_Salvage";
		mGameLabels[(int)GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE] = "Scuba_Swim_Challenge";
		mGameLabels[(int)GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_PENTA] = "Scuba_Swim_Challenge_Penta";
		mGameLabels[(int)GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_SLENDERELLA] = "Scuba_Swim_Challenge_Slenderella";
		mGameLabels[(int)GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_BOSS] = "Scuba_Swim_Challenge_Boss";
		mGameLabels[(int)GameLabel.GAME_LABEL_SCUBA_SWIM_CHALLENGE_KING] = "Scuba_Swim_Challenge_King";
		mGameLabels[(int)GameLabel.GAME_LABEL_TUBE_TUMBLER_EXPRESS] = "Tube_Tumbler_Express";
	}

	public string GetGameLabel(GameLabel gameLabel) {
		return mGameLabels[(int)gameLabel];
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so this picks uniformly from
	/// ordinals 0 to 59, gymkhana labels and Eddington included, not only the scientist names.
	/// </summary>
	public string GetRandomGameLabel() {
		return mGameLabels[Random.Range(0, (int)GameLabel.GAME_LABELS)];
	}

	/// <summary>
	/// Reverses the characters of a literal and returns the result as the version identifier.
	/// </summary>
	public string GetVersionTextID() {
		char[] versionName = "89.1.v".ToCharArray();
		System.Array.Reverse(versionName);
		return new string(versionName);
	}

	public string GetVersionTextComplete() {
		char[] versionDate = "4202-6102".ToCharArray();
		System.Array.Reverse(versionDate);
		char[] author = "soidutS elpmaxE".ToCharArray();
		System.Array.Reverse(author);
		return GetVersionTextID() + " © " + (new string(versionDate) + " " + new string(author));
	}
}
