/*
 * Lets the top-scoring player type a nickname on the record screen and filters each typed
 * character. When editing ends, the nickname is either stored padded to three characters or the
 * field is reset to the localized anonymous text and the nickname is marked invalid. Start runs
 * StartInternal, which finds scene objects by name, fills localized labels and wires the field's
 * end-edit and validate-input callbacks and the continue button's click to CallbackNameRegistered.
 * The content text colour is shared state: the first colour marks an accepted nickname and the
 * second an invalid one, and both the validator and the end-edit handler switch it. Pressing
 * continue tries to enter the field text with the pending arcade score in the score table.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuArcadeRecordControl : MonoBehaviour {

    // Visual configuration

    public Color mTextContentNicknameColor1;
    public Color mTextContentNicknameColor2;
    string mPasswordText = "";

    /// <summary>
    /// Makes the joystick adjustment in Update run once, on the first frame after Start has set up
    /// the controls.
    /// </summary>
    private bool mIsFirstUpdate = true;

    // Use this for initialization **********************************************

    void Start () {
        // Passing false makes StartInternal fetch the continue button from the scene instead of
        // reusing a stored reference.
        StartInternal(false);

    }

    // Validation nickname functions **********************************************

    private bool isTextAcceptedAsNickname(string text) {
        // A nickname is rejected when it is empty or still equals the localized anonymous
        // placeholder that StartInternal puts in the field.
        return (text.Length > 0) && (text != Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS));
    }

    /// <summary>
    /// Runs when editing of the field ends; whichever branch runs, the configuration is saved
    /// afterwards so the chosen nickname or the invalid marker persists.
    /// </summary>
    void InputFieldNicknameOnEditEndControl (InputField inputFieldNickname) {
        if (isTextAcceptedAsNickname(inputFieldNickname.text)) {
            // Add the spaces at the end
            string nicknameWithSpaces = inputFieldNickname.text;
            // Pads short nicknames to three characters, e.g. "AB" gives numChars 1 and is stored
            // as "AB "; names of three or more characters are stored unchanged because numChars is
            // zero or negative.
            int numChars = 3 - nicknameWithSpaces.Length;
            if (numChars > 0) {
                for (int i = 0; i < numChars; i++) {
                    nicknameWithSpaces += " ";
                }
            }
            // Save nickname
            Singleton<PlayerManager>.GetInstance().SetLocalPlayerNickname(nicknameWithSpaces);
            mTextContentNickname.color = mTextContentNicknameColor1;
        }
        else {
            // Rejected input puts the placeholder back in the field and records the invalid marker
            // instead of a nickname, shown in the second colour.
            inputFieldNickname.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS);
            Singleton<PlayerManager>.GetInstance().SetLocalPlayerNickname(PlayerManager.NICKNAME_INVALID);
            mTextContentNickname.color = mTextContentNicknameColor2;
        }

        // Save nickname
        Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
    }

    /// <summary>
    /// Matches only the ten acute-accented vowels listed, in lower and upper case.
    /// </summary>
    bool IsVowelWithAccent(char charToValidate) {
        string accentuatedVowels = "áéíóúÁÉÍÓÚ";
        return accentuatedVowels.Contains(charToValidate.ToString());
    }

    /// <summary>
    /// Called for each typed character; returning '\0' drops it, so a character is kept only while
    /// the text is under 11 characters and it is a letter, a digit, a listed accented vowel or the
    /// one extra code point in the test.
    /// </summary>
    char InputFieldNicknameOnValidateInputControl (char charToValidate) {
        // Check if char is valid this way: Letter or number, accepted while the text is shorter than 11 characters. We also accept lower and upper vowels with accent.
        char result = ((mInputFieldNickname.text.Length < 11) && (char.IsLetterOrDigit(charToValidate) || IsVowelWithAccent(charToValidate) || (charToValidate == '\u00AC'))) ? charToValidate : '\0';

        // If the written is a number or a letter, check if it should change the color
        if ((mTextContentNickname.color == mTextContentNicknameColor2) && (mInputFieldNickname.text.Length < 11) && (char.IsLetterOrDigit(charToValidate) || IsVowelWithAccent(charToValidate))) {
            // Switches the text from the invalid colour back to the accepted colour once the
            // player starts typing after a rejection.
            mTextContentNickname.color = mTextContentNicknameColor1;
        }

        return result;
    }

    /// <summary>
    /// Control references filled by StartInternal; each stays null if its named object is missing
    /// from the scene.
    /// </summary>
    InputField mInputFieldNickname;
    Button mButtonContinue;
    Text mTextContentNickname;
    Text mTextContentInfo;

    float mWarningErrorSecondsLeft;

    /// <summary>
    /// With isOnlyTextChanged true the stored continue button is reused rather than looked up, so
    /// that path needs an earlier call with false.
    /// </summary>
    void StartInternal (bool isOnlyTextChanged) {
        // Get controls objects references 
        GameObject gameObjectInputFieldNicknameTitle = GameObject.Find("InputFieldNicknameTitle");
        if (gameObjectInputFieldNicknameTitle != null) {
            gameObjectInputFieldNicknameTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_NICKNAME);
        }
        GameObject gameObjectInputFieldNickname = GameObject.Find("InputFieldNickname");
        if (gameObjectInputFieldNickname != null) {
            mInputFieldNickname = gameObjectInputFieldNickname.GetComponent<InputField>();
            // The field starts with the anonymous placeholder, which isTextAcceptedAsNickname
            // rejects, so ending the edit without typing leaves the nickname invalid.
            mInputFieldNickname.text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_LOGIN_ANONYMOUS);
            mInputFieldNickname.onEndEdit.AddListener(delegate(string arg0) {
                InputFieldNicknameOnEditEndControl(mInputFieldNickname);
            });
            mInputFieldNickname.onValidateInput += delegate(string input, int charIndex, char addedChar) {
                return InputFieldNicknameOnValidateInputControl(addedChar);
            };
        }
        GameObject gameObjectInputFieldNicknameContent = GameObject.Find("InputFieldNicknameContent");
        if (gameObjectInputFieldNicknameContent != null) {
            mTextContentNickname = gameObjectInputFieldNicknameContent.GetComponent<Text>();
            // The initial colour follows the stored nickname state rather than the field text.
            mTextContentNickname.color = Singleton<PlayerManager>.GetInstance().IsLocalPlayerNicknameInvalid() ? mTextContentNicknameColor2 : mTextContentNicknameColor1;
        }

        GameObject textMenuRecordTitle = GameObject.Find("TextMenuRecordTitle");
        if (textMenuRecordTitle != null) {
            textMenuRecordTitle.GetComponent<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_MENU_ONLINE_LEADERBOARD);
        }

        GameObject gameObjectButtonContinue = GameObject.Find("ButtonContinue");
        if (gameObjectButtonContinue != null) {
            if (!isOnlyTextChanged) {
                mButtonContinue = gameObjectButtonContinue.GetComponent<Button>();
            }
            mButtonContinue.GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
            mButtonContinue.interactable = true;
            mButtonContinue.onClick.AddListener(delegate {
                CallbackNameRegistered();
            });
        }
        GameObject gameObjectButtonCancel = GameObject.Find("ButtonCancel");
        if (gameObjectButtonCancel != null) {
            gameObjectButtonCancel.GetComponent<Button>().GetComponentInChildren<Text>().text = Singleton<TextManager>.GetInstance().GetText(TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
        }
    }

    /// <summary>
    /// Enters the field text as typed, without the padding applied on edit end, paired with the
    /// pending arcade score; the literals 0, false and 10 are passed to TryToAddEntryAndGetIndex as
    /// they stand.
    /// </summary>
    void CallbackNameRegistered () {
        int indexArcadeScore = Singleton<ScoreManager>.GetInstance().TryToAddEntryAndGetIndex(mInputFieldNickname.text, Singleton<ScoreManager>.GetInstance().GetArcadeScoreToBeRanked(), 0, false, 10);
        // A negative index means the score did not enter the table, so nothing is saved or marked
        // as just ranked.
        if (indexArcadeScore >= 0) {
            Singleton<ScoreManager>.GetInstance().SaveArcadeIndexToBeRanked(indexArcadeScore);
            Singleton<ScoreManager>.GetInstance().SetArcadeJustRanked(true);
        }

        // Save nickname
        Singleton<ConfigurationManager>.GetInstance().SaveConfiguration();
    }

    // Update is called once per frame **********************************************
    void Update () {
        // Done on the first frame instead of in Start; in arcade mode, when the top scorer's index
        // is below 2, the second joystick is put in charge exactly when player 1 leads.
        if (mIsFirstUpdate) {
            mIsFirstUpdate = false;
            // Only in arcade, modify the "Joystick in Charge" functionality
            if (ConfigurationManager.IS_ARCADE_MODE_ENABLED && (Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() < (int)GamepadManager.PlayerID.PLAYER_ID_2)) {
                SingletonMonoBehaviour<NavigationManager>.GetInstance().SetSecondJoystickInCharge(Singleton<PlayerManager>.GetInstance().GetHighestScorePlayerIndex() == (int)GamepadManager.PlayerID.PLAYER_ID_1);
            }
        }
    }
}
