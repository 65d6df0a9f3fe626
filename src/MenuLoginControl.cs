/*
 * Drives the sign-in screen. It labels the fields and buttons from TextManager and fills the
 * nickname, extra-info and password fields from the values PlayerManager holds. It filters each
 * keystroke and each finished edit, then stores the result and saves the configuration. Clicking
 * Continue sends a sign-in request carrying the padded password held in mPasswordText and disables
 * the button, and every frame Update polls the network client for that request's outcome. Success
 * fires the hidden ghost button; failure clears the stored password, re-enables Continue and shows
 * an error that a timer removes after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuLoginControl : MonoBehaviour
{
  /// <summary>
  /// Both colours are also applied to the extra-info text. Color2 marks a field whose stored value
  /// is anonymous or empty, and the keystroke validators compare against it to know when to switch
  /// back to color1.
  /// </summary>
  public Color mTextContentNicknameColor1; // Content, correct
  public Color mTextContentNicknameColor2; // Content, WRONG

  /// <summary>
  /// The password exactly as it will be sent on sign-in: it is set from the stored value at start,
  /// padded when an edit ends, and emptied after a failed sign-in.
  /// </summary>
  private string mPasswordText = "";

  // -------------------------------------------

  private InputField mInputFieldNickname;
  private InputField mInputFieldInfo;
  private InputField mInputFieldPassword;

  /// <summary>
  /// Hidden button whose click handlers run when sign-in succeeds; the code invokes it rather than
  /// the player.
  /// </summary>
  private Button mButtonGhostNextScene;
  private Button mButtonContinue;

  private Text mTextPasswordNavigationSupport;
  private Text mTextWarningError;
  private Text mTextWarningAnonymous;
  private Text mTextContentNickname;
  private Text mTextContentInfo;

  /// <summary>
  /// Countdown for the invalid-password message. It is set to 4 on failure, lowered by frame time
  /// in Update and held at zero.
  /// </summary>
  private float mWarningErrorSecondsLeft = 0.0f;

  // -------------------------------------------

  void Start()
  {
    // Passing false makes StartInternal fetch the button references as well as set the texts.
    StartInternal(false);
  }

  // --------------------------------

  private bool isTextAcceptedAsNickname(string text)
  {
    // The anonymous label itself counts as no nickname, so leaving the placeholder untouched keeps
    // the player anonymous.
    return text.Length > 0 && (text != TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS));
  }

  /// <summary>
  /// Runs when nickname editing ends. It stores either the padded nickname or the invalid marker,
  /// recolours the text, updates the anonymous warning and saves.
  /// </summary>
  private void InputFieldNicknameOnEditEndControl(InputField inputFieldNickname)
  {
    if (isTextAcceptedAsNickname(inputFieldNickname.text))
    {
      // Short nicknames are padded with trailing spaces to three characters, e.g. "Al" is stored
      // as "Al ".
      string text = inputFieldNickname.text;

      while (text.Length < 3) text += " "; // This is a nicety for the server. Nobody will notice

      // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerNickname()
      PlayerManager.GetInstance().SetLocalPlayerNickname(text);

      mTextContentNickname.color = mTextContentNicknameColor1;
    }
    else
    {
      // A rejected or empty entry is replaced by the anonymous label, so the field never shows
      // blank.
      inputFieldNickname.text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS);

      // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerNickname()
      PlayerManager.GetInstance().SetLocalPlayerNickname(PlayerManager.NICKNAME_INVALID);

      mTextContentNickname.color = mTextContentNicknameColor2;
    }

    // The warning is derived from the stored state rather than from the branch above, so it
    // appears exactly when the stored nickname is the invalid marker.
    mTextWarningAnonymous.text = PlayerManager.GetInstance().IsLocalPlayerNicknameInvalid() ? $"{TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_WARNING_ANONYMOUS)}" : "";

    ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()
  }

  private bool IsVowelWithAccent(char charToValidate)
  {
    string vowelsWithAccent = "áéíóúÁÉÍÓÚ";
    return vowelsWithAccent.Contains("" + charToValidate);
  }

  private char InputFieldNicknameOnValidateInputControl(char charToValidate)
  {
    // Returning (char)0 makes the InputField drop the character. Letters, digits, accented vowels
    // and '¬' are accepted only while the text is under 11 characters, which caps the nickname at
    // 11.
    char returnValue = ((mInputFieldNickname.text.Length < 11) && (char.IsLetterOrDigit(charToValidate) || IsVowelWithAccent(charToValidate) || (charToValidate == '¬'))) ? charToValidate : (char)0;

    if ((mTextContentNickname.color == mTextContentNicknameColor2) && (mInputFieldNickname.text.Length < 11) && (char.IsLetterOrDigit(charToValidate) || IsVowelWithAccent(charToValidate)))
    {
      mTextContentNickname.color = mTextContentNicknameColor1;
    }

    return returnValue;
  }

  // --------------------------------

  private bool isTextAcceptedAsInfo(string text)
  {
    return text.Length > 0;
  }

  /// <summary>
  /// Same pattern as the nickname, but without padding: non-empty text is stored as typed, while
  /// empty text is stored as "" and shown in the second colour.
  /// </summary>
  private void InputFieldInfoOnEditEndControl(InputField inputFieldInfo)
  {
    if (isTextAcceptedAsInfo(inputFieldInfo.text))
    {
      PlayerManager.GetInstance().SetLocalPlayerAdditionalInfo(inputFieldInfo.text); // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerAdditionalInfo()

      mTextContentInfo.color = mTextContentNicknameColor1;
    }
    else
    {
      inputFieldInfo.text = "";

      PlayerManager.GetInstance().SetLocalPlayerAdditionalInfo(""); // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerAdditionalInfo()

      mTextContentInfo.color = mTextContentNicknameColor2;
    }

    ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()
  }

  private char InputFieldInfoOnValidateInputControl(char charToValidate)
  {
    // Allows letters, digits and spaces up to 12 characters; anything else is rejected by
    // returning (char)0.
    char returnValue = ((mInputFieldInfo.text.Length < 12) && ((charToValidate == ' ') || char.IsLetterOrDigit(charToValidate))) ? charToValidate : (char)0;

    if ((mTextContentInfo.color == mTextContentNicknameColor2) && (mInputFieldInfo.text.Length < 12) && char.IsLetterOrDigit(charToValidate))
    {
      mTextContentInfo.color = mTextContentNicknameColor1;
    }

    return returnValue;
  }

  // --------------------------------

  private void InputFieldPasswordOnEditEndControl(InputField inputFieldPassword)
  {
    mPasswordText = inputFieldPassword.text;

    if (mPasswordText.Length > 0)
    {
      // A non-empty password is padded with '*' up to six characters. For example, length 3 gives
      // missingChars 3, so "abc" becomes "abc***". Six or more characters give zero or less and
      // nothing is added, and an empty password stays empty.
      int missingChars = (6 - mPasswordText.Length);

      if (missingChars > 0)
      {
        for (int i = 0; i < missingChars; i++)
        {
          mPasswordText += "*";
        }
      }
    }

    // The padded value, not the field text, is stored and later sent, so what is saved can differ
    // from what the field shows.
    PlayerManager.GetInstance().SetLocalPlayerPass(mPasswordText); // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerPass()
    ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()
  }

  private char InputFieldPasswordOnValidateInputControl(char charToValidate)
  {
    // Password keystrokes accept letters, digits and '¬', capped at 12 characters.
    return ((mInputFieldPassword.text.Length < 12) && (char.IsLetterOrDigit(charToValidate) || (charToValidate == '¬'))) ? charToValidate : (char)0;
  }

  // --------------------------------

  private void StartInternal(bool isOnlyTextChanged)
  {
    // Each UI object is looked up by name and skipped if absent. The input fields receive their
    // stored values and their end-edit and keystroke handlers here.
    GameObject inputFieldNicknameTitle = GameObject.Find("InputFieldNicknameTitle");
    if (inputFieldNicknameTitle != null)
    {
      inputFieldNicknameTitle.GetComponent<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_NICKNAME);
    }

    GameObject inputFieldNickname = GameObject.Find("InputFieldNickname");
    if (inputFieldNickname != null)
    {
      mInputFieldNickname = inputFieldNickname.GetComponent<InputField>();
      // An invalid stored nickname shows as the anonymous label, matching what the end-edit
      // handler writes.
      mInputFieldNickname.text = PlayerManager.GetInstance().IsLocalPlayerNicknameInvalid() ? TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS) : PlayerManager.GetInstance().GetLocalPlayerNickname();
      mInputFieldNickname.onEndEdit.AddListener(delegate { InputFieldNicknameOnEditEndControl(mInputFieldNickname); });
      mInputFieldNickname.onValidateInput += delegate (string input, int charIndex, char addedChar) { return InputFieldNicknameOnValidateInputControl(addedChar); };
    }

    GameObject textInputFieldNicknameContent = GameObject.Find("InputFieldNicknameContent");
    if (textInputFieldNicknameContent != null)
    {
      mTextContentNickname = textInputFieldNicknameContent.GetComponent<Text>();
      mTextContentNickname.color = PlayerManager.GetInstance().IsLocalPlayerNicknameInvalid() ? mTextContentNicknameColor2 : mTextContentNicknameColor1;
    }

    GameObject inputFieldNicknameInfo = GameObject.Find("InputFieldInfoTitle");
    if (inputFieldNicknameInfo != null)
    {
      inputFieldNicknameInfo.GetComponent<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ADDITIONAL_INFO);
    }

    GameObject inputFieldInfo = GameObject.Find("InputFieldInfo");
    if (inputFieldInfo != null)
    {
      mInputFieldInfo = inputFieldInfo.GetComponent<InputField>();
      mInputFieldInfo.text = PlayerManager.GetInstance().IsLocalPlayerAdditionalInfoInvalid() ? "" : PlayerManager.GetInstance().GetLocalPlayerAdditionalInfo();
      mInputFieldInfo.onEndEdit.AddListener(delegate { InputFieldInfoOnEditEndControl(mInputFieldInfo); });
      mInputFieldInfo.onValidateInput += delegate (string input, int charIndex, char addedChar) { return InputFieldInfoOnValidateInputControl(addedChar); };
    }

    GameObject textInputFieldInfoContent = GameObject.Find("InputFieldInfoContent");
    if (textInputFieldInfoContent != null)
    {
      mTextContentInfo = textInputFieldInfoContent.GetComponent<Text>();
      mTextContentInfo.color = PlayerManager.GetInstance().IsLocalPlayerAdditionalInfoInvalid() ? mTextContentNicknameColor2 : mTextContentNicknameColor1;
    }

    GameObject inputFieldPasswordTitle = GameObject.Find("InputFieldPasswordTitle");
    if (inputFieldPasswordTitle != null)
    {
      inputFieldPasswordTitle.GetComponent<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_PASSWORD);
    }

    GameObject inputFieldPassword = GameObject.Find("InputFieldPassword");
    if (inputFieldPassword != null)
    {
      mInputFieldPassword = inputFieldPassword.GetComponent<InputField>();
      // '#' is the masking character shown in place of each password character.
      mInputFieldPassword.asteriskChar = '#';

      mInputFieldPassword.text = PlayerManager.GetInstance().IsLocalPlayerPassInvalid() ? "" : PlayerManager.GetInstance().GetLocalPlayerPass();

      // Keeps the password to be sent in step with the stored one, for a sign-in without editing
      // the field.
      mPasswordText = mInputFieldPassword.text;

      mInputFieldPassword.onEndEdit.AddListener(delegate { InputFieldPasswordOnEditEndControl(mInputFieldPassword); });
      mInputFieldPassword.onValidateInput += delegate (string input, int charIndex, char addedChar) { return InputFieldPasswordOnValidateInputControl(addedChar); };
    }

    GameObject textMenuLoginTitle = GameObject.Find("TextMenuLoginTitle");
    if (textMenuLoginTitle != null)
    {
      textMenuLoginTitle.GetComponent<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_TITLE);
    }

    GameObject textPasswordNavigationSupport = GameObject.Find("TextPasswordNavigationSupport");
    if (textPasswordNavigationSupport != null)
    {
      mTextPasswordNavigationSupport = textPasswordNavigationSupport.GetComponent<Text>();
      mTextPasswordNavigationSupport.text = string.Empty;
    }

    GameObject textWarningError = GameObject.Find("TextWarningError");
    if (textWarningError != null)
    {
      mTextWarningError = textWarningError.GetComponent<Text>();
      mTextWarningError.text = string.Empty;
    }

    GameObject textWarningAnonymous = GameObject.Find("TextWarningAnonymous");
    if (textWarningAnonymous != null)
    {
      mTextWarningAnonymous = textWarningAnonymous.GetComponent<Text>();
      mTextWarningAnonymous.text = PlayerManager.GetInstance().IsLocalPlayerNicknameInvalid() ? $"{TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_WARNING_ANONYMOUS)}" : "";
    }

    GameObject buttonClientListenerStart = GameObject.Find("ButtonGhostNextScene");
    // When only texts are refreshed, the button references found on the first call are kept.
    if ((buttonClientListenerStart != null) && (!isOnlyTextChanged))
    {
      mButtonGhostNextScene = buttonClientListenerStart.GetComponent<Button>();
    }

    GameObject buttonContinue = GameObject.Find("ButtonContinue");
    if (buttonContinue != null)
    {
      if (!isOnlyTextChanged)
      {
        mButtonContinue = buttonContinue.GetComponent<Button>();
      }

      // This relies on mButtonContinue having been set by an earlier call with isOnlyTextChanged
      // false.
      mButtonContinue.GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_SIGN_IN);
      // Continue starts enabled; it is disabled while a sign-in request is pending.
      mButtonContinue.interactable = true;
    }

    GameObject buttonCancel = GameObject.Find("ButtonCancel");
    if (buttonCancel != null)
    {
      buttonCancel.GetComponent<Button>().GetComponentInChildren<Text>().text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
    }
  }

  private void UpdateSignInRequest()
  {
    // ButtonControl keeps a click flag that is polled here and cleared once handled, so one click
    // sends one request.
    ButtonControl buttonContinueControl = mButtonContinue.GetComponent<ButtonControl>();
    if (buttonContinueControl.IsClickFlagOn())
    {
      buttonContinueControl.ResetClickFlag();
      // Continue stays disabled until the failure branch of UpdateNet re-enables it, which keeps
      // the player from sending again while a request is outstanding.
      mButtonContinue.interactable = false;

      // ---

      NetClientManager.GetInstance().Request(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, mPasswordText);
    }
  }

  private void UpdateNet()
  {
    // ---

    if (NetClientManager.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, NetClientManager.RequestStatus.REQUEST_STATUS_SUCCESS))
    {
      // On success the error timer is reset and the ghost button's click handlers run; returning
      // skips the failure check for this frame.
      mWarningErrorSecondsLeft = 0.0f;

      // ---

      mButtonGhostNextScene.onClick.Invoke();

      return;
    }

    // ---

    if (NetClientManager.GetInstance().IsRequestStatusRetrievedAndReset(NetClientManager.RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, NetClientManager.RequestStatus.REQUEST_STATUS_FAIL))
    {
      // On failure the player may retry: Continue is re-enabled, the message is shown, and the
      // password is cleared in the field, in mPasswordText and in the saved configuration.
      mButtonContinue.interactable = true;

      // ---

      mTextWarningError.text = TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_INVALID_PASSWORD);

      mInputFieldPassword.text = "";
      mPasswordText = "";

      PlayerManager.GetInstance().SetLocalPlayerPass(mPasswordText); // PlayerPrefs: Also changed in PlayerManager::SetLocalPlayerPass()
      ConfigurationManager.GetInstance().SaveConfiguration(); // PlayerPrefs: Also saved in HighResolutionToRankControlData::ApplicationQuitCallback()

      // The message stays for four seconds; Update clears it once the countdown reaches zero.
      mWarningErrorSecondsLeft = 4.0f;
    }
  }

  /// <summary>
  /// Each frame this ages the error message, mirrors navigation input, then handles any sign-in
  /// reply before checking for a new click, so a reply and a click in the same frame are processed
  /// in that order.
  /// </summary>
  void Update()
  {
    // The value is clamped at zero so the equality test below can match, e.g. 4.0 falls by frame
    // time and then stays at 0.0.
    mWarningErrorSecondsLeft = Mathf.Max(mWarningErrorSecondsLeft - Time.deltaTime, 0.0f);

    // ---

    if ((mTextWarningError.text == TextManager.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_INVALID_PASSWORD)) && (mWarningErrorSecondsLeft == 0.0f))
    {
      mTextWarningError.text = string.Empty;
    }

    // ---

    if (NavigationManager.GetInstance().IsEnabled())
    {
      // With navigation enabled, the helper text mirrors NavigationManager's last password input
      // each frame; otherwise it is cleared.
      mTextPasswordNavigationSupport.text = NavigationManager.GetInstance().GetLastPasswordInput();
    }
    else if ((mTextPasswordNavigationSupport != null) && (mTextPasswordNavigationSupport.text != string.Empty))
    {
      mTextPasswordNavigationSupport.text = string.Empty;
    }

    // --- Net

    UpdateNet();

    // ---

    UpdateSignInRequest();
  }
}
