/*
 * Sets up the main menu. It resets the player count and test index, labels each button from
 * TextManager, passes the arcade kid-lock flag to the buttons, and rewires gamepad neighbours and
 * visibility when arcade mode is on. The kid-mode button is a toggle handled in Update through its
 * ButtonControl click flag. Each toggle flips the mode in QuestionGroupManager, refreshes the
 * icon, score values and rank displays, and saves the configuration. With the arcade language flag
 * on, the language button steps through seven language IDs and shows the matching flag icon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuMainControl : MonoBehaviour
{
  private Button mButtonKid;
  private Button mButtonLanguage;

  /// <summary>
  /// When true, the kid button is kept non-interactable and can be toggled only with the K key.
  /// </summary>
  private bool mIsKidModeSwitchLockedInArcadeMode;

  // -------------------------------------------

  void Start()
  {
    StartCommonElements();

    // -------------------------------------------

    mIsKidModeSwitchLockedInArcadeMode = ConfigurationManager.IS_ARCADE_KID_MODE_SWITCH_LOCKED;
    // The same lock flag is passed to every menu button as mIsEgoist.
    bool isInEgoistMode = mIsKidModeSwitchLockedInArcadeMode;

    GameObject buttonKid = GameObject.Find("ButtonKid");
    if (buttonKid != null)
    {
      mButtonKid = buttonKid.GetComponent<Button>();
    }

    // This needs mButtonKid, so a ButtonKid object must exist in the scene.
    UpdateButtonKid(QuestionGroupManager.GetInstance().IsKidModeEnabled());

    // ---

    GameObject buttonOptions = GameObject.Find("ButtonOptions");
    GameObject buttonQuit = GameObject.Find("ButtonQuit");

    // Each button below is shifted by this offset; at zero they keep their scene positions.
    Vector3 verticalAdjustment = Vector3.zero;

    GameObject buttonPlay = GameObject.Find("ButtonPlay");
    if (buttonPlay != null)
    {
      buttonPlay.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonPlay.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_SINGLE);

      buttonPlay.transform.localPosition += verticalAdjustment;
    }

    GameObject buttonPlayMulti = GameObject.Find("ButtonPlayMulti");
    if (buttonPlayMulti != null)
    {
      buttonPlayMulti.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonPlayMulti.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_MULTIPLAYER);
      buttonPlayMulti.transform.localPosition += verticalAdjustment;

      if (ConfigurationManager.IS_ARCADE_MODE_ENABLED) // Go to scene that filters some ranking score
      {
        buttonPlayMulti.GetComponent<ButtonControl>().mSceneNameLoadedOnClick = "SceneMenuMultiPlayer";
      }
    }

    GameObject buttonPlayTest = GameObject.Find("ButtonPlayTest");
    if (buttonPlayTest != null)
    {
      buttonPlayTest.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonPlayTest.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_TEST);
      buttonPlayTest.transform.localPosition += verticalAdjustment;
    }

    GameObject buttonRanking = GameObject.Find("ButtonRanking");
    if (buttonRanking != null)
    {
      buttonRanking.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonRanking.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_RANKING);
      buttonRanking.transform.localPosition += verticalAdjustment;
    }

    // LANGUAGE BUTTON: Below the 'Options' button, but logically above it for the gamepad navigation
    GameObject buttonLanguage = GameObject.Find("ButtonLanguage");

    if (buttonLanguage != null)
    {
      mButtonLanguage = buttonLanguage.GetComponent<Button>();

      if(ConfigurationManager.IS_ARCADE_BUTTON_FLAG_ENABLED)
      {
        // Shows the flag for the current language without saving, since nothing has changed yet.
        LanguageChangedCallback(ConfigurationManager.GetInstance().GetLanguageID(), true, false);

        mButtonLanguage.onClick.AddListener(delegate
        {
          // Each click stores and saves the next language ID, wrapping after seven, e.g. 6 becomes
          // 0, and shows that language's flag.
          LanguageChangedCallback(
            (ConfigurationManager.LanguageID)((((int)ConfigurationManager.GetInstance().GetLanguageID()) +1) % (int)ConfigurationManager.LanguageID.LANGUAGE_IDS), true, true
          );
        });
      }
      else
      {
        // Without the flag setting, the language button is hidden.
        buttonLanguage.SetActive(false);
      }
    }

    GameObject buttonArcadeRanking = GameObject.Find("ButtonArcadeRanking");
    if (buttonArcadeRanking != null)
    {
      buttonArcadeRanking.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonArcadeRanking.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_LEADERBOARD);
      // Visible only in arcade mode; when the language button is also enabled, pressing down from
      // here moves to it.
      buttonArcadeRanking.SetActive(ConfigurationManager.IS_ARCADE_MODE_ENABLED);
      if(ConfigurationManager.IS_ARCADE_MODE_ENABLED && ConfigurationManager.IS_ARCADE_BUTTON_FLAG_ENABLED)
      {
        buttonArcadeRanking.GetComponent<NeighbourSet>().mDown = mButtonLanguage.GetComponent<Selectable>();
      }
    }

    if (buttonOptions != null)
    {
      buttonOptions.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonOptions.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_OPTIONS);
      if (ConfigurationManager.IS_ARCADE_MODE_ENABLED)
      {
        // In arcade mode, pressing down from Options leads to the arcade ranking button.
        buttonOptions.GetComponent<NeighbourSet>().mDown = buttonArcadeRanking.GetComponent<Selectable>();
        buttonOptions.transform.localPosition += verticalAdjustment;
      }
    }

    if (buttonQuit != null)
    {
      buttonQuit.GetComponent<ButtonControl>().mIsEgoist = isInEgoistMode;
      buttonQuit.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_MAIN_QUIT);
      if (ConfigurationManager.IS_ARCADE_MODE_ENABLED)
      {
        // In arcade mode, Quit is unlinked from gamepad navigation and hidden.
        buttonQuit.GetComponent<NeighbourSet>().mUp = null;
        buttonQuit.GetComponent<NeighbourSet>().mDown = null;
        buttonQuit.GetComponent<NeighbourSet>().mLeft = null;
        buttonQuit.GetComponent<NeighbourSet>().mRight = null;
        buttonQuit.gameObject.SetActive(false);
      }
    }

    GameObject textObbeVel = GameObject.Find("TextObbeVel");
    if (textObbeVel != null)
    {
      textObbeVel.GetComponent<Text>().text = TextManager.GetInstance().GetVersionTextComplete();
    }
    Singleton<SoundManager>.GetInstance().ChangeBackgroundMusic(SoundManager.AudioClipID.AUDIO_CLIP_ID_MUSIC_1);
  }

  private void StartCommonElements()
  {
    // Each visit to the main menu resets the game to one player and no selected test (-1).
    PlayerManager.GetInstance().SetNumberOfPlayersToBeCreated(1);
    
    QuestionGroupManager.GetInstance().SetCurrentTestIndex(-1);
  }

  void Update()
  {
    // In locked mode, K enables the button just long enough to invoke its click, then the button
    // is made non-interactable again every frame.
    if (mIsKidModeSwitchLockedInArcadeMode)
    {
      if (Input.GetKeyDown(KeyCode.K))
      {
        mButtonKid.interactable = true;
        mButtonKid.onClick.Invoke();
      }

      mButtonKid.interactable = false;
    }

    ButtonControl buttonKidControl = mButtonKid.GetComponent<ButtonControl>();

    // Toggle order: flip the mode, refresh the icon, recompute scores, save, then update the rank
    // displays with the new mode.
    if (buttonKidControl.IsClickFlagOn())
    {
      buttonKidControl.ResetClickFlag();

      QuestionGroupManager.GetInstance().SetIsKidModeEnabled(!QuestionGroupManager.GetInstance().IsKidModeEnabled());
      UpdateButtonKid(QuestionGroupManager.GetInstance().IsKidModeEnabled());
      ScoreManager.GetInstance().UpdateScoreValues(QuestionGroupManager.GetInstance().IsKidModeEnabled());

      ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()

      RankControl.SearchForRankControlComponentsAndUpdateData();
      RankControl.SearchForRankControlComponentsAndSetKidWarningEnabled(QuestionGroupManager.GetInstance().IsKidModeEnabled());
    }
  }

  private void UpdateButtonKid(bool isKidModeEnabled)
  {
    // Blue when kid mode is on, grey when off.
    mButtonKid.GetComponent<Image>().color = (isKidModeEnabled) ? new Color(0.03f, 0.53f, 0.78f) : new Color(0.75f, 0.75f, 0.75f);

    string brandLetter = (ConfigurationManager.IS_KID_MODE_BRANDED_AS_JUNIOR ? "Jr" : "Kid");
    // The icon name is the brand plus the state, e.g. "Jr1" for the junior brand with kid mode on.
    // If that sprite is missing, Resources.Load returns null and the off icon is used instead.
    Sprite image = Resources.Load<Sprite>($"Images/Icons/{brandLetter}{(isKidModeEnabled ? '1' : '0')}");

    if (image != null)
    {
      mButtonKid.transform.GetChild(0).GetComponent<Image>().sprite = image;
    }
    else
    {
      mButtonKid.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>($"Images/Icons/{brandLetter}0");
    }
  }

  private void LanguageChangedCallback(ConfigurationManager.LanguageID languageID, bool isSpriteChanged = true, bool isConfigurationSaved = true)
  {
    ConfigurationManager.GetInstance().SetLanguageID(languageID);
    if(isConfigurationSaved)
    {
      ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()
    }
    if(isSpriteChanged)
    {
      // Flag icons are named by the numeric language ID, e.g. Flag3, and sit on the button's
      // second child.
      mButtonLanguage.transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load<Sprite>($"Images/Icons/Flag{(int)languageID}");
    }
  }
}
