/*
 * Builds the test list in a dropdown, lets players pick an open test, and opens the last twelve
 * tests through eight-digit codes typed on four buttons. Start fetches each test's quiz level from
 * QuestionGroupManager. StartInternal then fills the dropdown and caches the UI. The value-change
 * handler reports the chosen test index and name back to QuestionGroupManager and shows OK only
 * for open tests. Each frame, Update tints blocked entries red when the list opens and polls the
 * code buttons; a matching code selects its test and presses OK at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using System.Collections.Generic;

public class MenuTestControl : MonoBehaviour
{
	private const bool IS_TEST_SELECTION_RESTRICTED = false;

	public const bool IS_TEST_ACCESS_BLOCKED = true;
	public const int NUMBER_OF_ACCESS_BLOCKED_TESTS = 12;
	public const int NUMBER_OF_ACCESS_BLOCKED_MANUAL_TESTS = 5;
	public const int NUMBER_OF_ACCESS_BLOCKED_MANUAL_TESTS_GYMKHANA = 30;

	public const string ACESS_CODE_1 = "44441111";
	public const string ACESS_CODE_2 = "22211133";
	public const string ACESS_CODE_3 = "33344222";

	public const string ACCESS_CODE_KID_1 = "11112222";
	public const string ACCESS_CODE_KID_2 = "22221111";
	public const string ACCESS_CODE_KID_3 = "33334444";
	public const string ACCESS_CODE_KID_4 = "44443333";
	public const string ACCESS_CODE_KID_5 = "12341234";

	public const string ACCESS_CODE_ECLIPSE_1 = "11114441";
	public const string ACCESS_CODE_ECLIPSE_2 = "11114442";
	public const string ACCESS_CODE_ECLIPSE_3 = "11114443";
	public const string ACCESS_CODE_ECLIPSE_4 = "11114444";

	/// <summary>
	/// Holds the most recent code digits; UpdateSecretCode appends one per pressed button and keeps
	/// only the last ACESS_CODE_1.Length of them.
	/// </summary>
	private string mSecretCodeBuffer = string.Empty;

	private Dropdown mDropdownTestSelection;
	private Button mButtonOK;

	private Button mButtonCode0;
	private Button mButtonCode1;
	private Button mButtonCode2;
	private Button mButtonCode3;

	private Text mTextWarning;
	private Text mTextScore;

	/// <summary>
	/// Child count of the dropdown seen last frame; Update compares against it to notice when the
	/// popup list is created or removed.
	/// </summary>
	private int mDropdownTestSelectionChildCount;
	/// <summary>
	/// Index of the chosen option, which is also the test index handed to QuestionGroupManager,
	/// since options are added in test order.
	/// </summary>
	private int mDropdownTestSelectionSelectedIndex;

	/// <summary>
	/// Quiz level of each test, in test order; its Count anchors both the blocked range and the
	/// index each code opens.
	/// </summary>
	private List<QuestionGroupManager.QuizLevel> mTestQuizLevels;

	/// <summary>
	/// Dropdown labels built in StartInternal; UpdateSecretCode reads the chosen test's name from
	/// it by test index.
	/// </summary>
	private List<string> mOptionList;

	private void Start ()
	{
		mDropdownTestSelectionSelectedIndex = 0;

		mTestQuizLevels = new List<QuestionGroupManager.QuizLevel> ();
		mTestQuizLevels.Clear ();

		// Must be filled before StartInternal, which builds one label per entry of this list.
		mTestQuizLevels = QuestionGroupManager.GetInstance ().GetTestCollection ();

		mOptionList = new List<string> ();
		mOptionList.Clear ();

		StartInternal (false);

		// StartInternal sets the dropdown value before adding its listener, so the first selection
		// is applied here by hand.
		DropdownTestSelectionOnValueChangeControl (mDropdownTestSelection);
	}

	private void Update ()
	{
		// The count changes when the Dropdown adds or removes its popup list; acting only on a
		// change keeps the styling below to one pass per opening.
		if (mDropdownTestSelection.transform.childCount != mDropdownTestSelectionChildCount) {
			if (mDropdownTestSelection.transform.childCount > mDropdownTestSelectionChildCount) {
				GameObject dropDownList = GameObject.Find ("Dropdown List");

				if (dropDownList != null) {
					// Walks two levels down from the popup list to its content, whose children are
					// the option items.
					RectTransform dropDownListContentRectTransform = dropDownList.transform.GetChild (0).transform.GetChild (0).GetComponent<RectTransform> ();

					if (dropDownListContentRectTransform != null) {
						if (dropDownList.GetComponentInChildren<Scrollbar> () != null) {
							if (dropDownListContentRectTransform.transform.childCount > 1) {
								// Scrolls the list to the chosen option: value 1 for the first
								// option, falling toward 0 for the last. With 41 children (40
								// options) and option 10 chosen, the value is (41 - 1 - 10) / 40 =
								// 0.75. The count > 1 check keeps the divisor above zero.
								dropDownList.GetComponentInChildren<Scrollbar> ().value = (float)(dropDownListContentRectTransform.transform.childCount - 1 - mDropdownTestSelectionSelectedIndex) / (float)(dropDownListContentRectTransform.transform.childCount - 1);							
							}
						}

						// Child 0 of the content is skipped, so child i stands for option i - 1.
						for (int i = 1; i < dropDownListContentRectTransform.transform.childCount; i++) {
							if (!IsSelectionAllowed (i - 1)) {
								// Paints the item's third child red for every option
								// IsSelectionAllowed refuses.
								dropDownListContentRectTransform.transform.GetChild (i).transform.GetChild (2).GetComponent<Text> ().color = Color.red;
							}
						}
					}
				}
			}

			// Also recorded when the count falls, so the next opening is noticed again.
			mDropdownTestSelectionChildCount = mDropdownTestSelection.transform.childCount;
		}

		UpdateSecretCode ();
	}
		
	private void UpdateSecretCode ()
	{
		bool isValidCodeBeingTyped = false;

		// Each code button raises a click flag that is polled and reset here; buttons 0 to 3 add
		// the digits 1 to 4, and interactable is restored in case an earlier match turned it off.
		if (mButtonCode0.GetComponent<ButtonControl> ().IsClickFlagOn ()) {
			mButtonCode0.GetComponent<ButtonControl> ().ResetClickFlag ();
			mButtonCode0.interactable = true;

			mSecretCodeBuffer += "1";

			isValidCodeBeingTyped = true;
		}

		if (mButtonCode1.GetComponent<ButtonControl> ().IsClickFlagOn ()) {
			mButtonCode1.GetComponent<ButtonControl> ().ResetClickFlag ();
			mButtonCode1.interactable = true;

			mSecretCodeBuffer += "2";

			isValidCodeBeingTyped = true;
		}

		if (mButtonCode2.GetComponent<ButtonControl> ().IsClickFlagOn ()) {
			mButtonCode2.GetComponent<ButtonControl> ().ResetClickFlag ();
			mButtonCode2.interactable = true;

			mSecretCodeBuffer += "3";

			isValidCodeBeingTyped = true;
		}

		if (mButtonCode3.GetComponent<ButtonControl> ().IsClickFlagOn ()) {
			mButtonCode3.GetComponent<ButtonControl> ().ResetClickFlag ();
			mButtonCode3.interactable = true;

			mSecretCodeBuffer += "4";

			isValidCodeBeingTyped = true;
		}

		// Keeps a sliding window of the last eight digits, so a code still matches after stray
		// presses: nine digits typed leave the last eight.
		while (mSecretCodeBuffer.Length > ACESS_CODE_1.Length) {
			mSecretCodeBuffer = mSecretCodeBuffer.Substring (1);
		}

		bool isValidCodeTyped = false;
		int testIndex = -1;

		// Each code maps to one of the twelve blocked positions. With 40 tests the first eight
		// codes give 28 to 35 (Count - 12 plus 0 to 7) and the last four give 36 to 39 (Count - 4
		// to Count - 1). The mapping assumes at least twelve tests.
		if (mSecretCodeBuffer == ACESS_CODE_1) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS;
		} else if (mSecretCodeBuffer == ACESS_CODE_2) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 1;
		} else if (mSecretCodeBuffer == ACESS_CODE_3) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 2;
		} else if (mSecretCodeBuffer == ACCESS_CODE_KID_1) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 3;
		} else if (mSecretCodeBuffer == ACCESS_CODE_KID_2) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 4;
		} else if (mSecretCodeBuffer == ACCESS_CODE_KID_3) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 5;
		} else if (mSecretCodeBuffer == ACCESS_CODE_KID_4) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 6;
		} else if (mSecretCodeBuffer == ACCESS_CODE_KID_5) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - NUMBER_OF_ACCESS_BLOCKED_TESTS + 7;
		} else if (mSecretCodeBuffer == ACCESS_CODE_ECLIPSE_1) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - 4;
		} else if (mSecretCodeBuffer == ACCESS_CODE_ECLIPSE_2) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - 3;
		} else if (mSecretCodeBuffer == ACCESS_CODE_ECLIPSE_3) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - 2;
		} else if (mSecretCodeBuffer == ACCESS_CODE_ECLIPSE_4) {
			isValidCodeTyped = true;
			testIndex = mTestQuizLevels.Count - 1;
		}

		// A match clears the buffer so the same digits cannot match again next frame, then selects
		// the test, turns off the code buttons and fires OK directly, without consulting
		// IsSelectionAllowed.
		if (isValidCodeTyped) {
			mSecretCodeBuffer = string.Empty;

			QuestionGroupManager.GetInstance ().SetCurrentTestIndex (testIndex);
			// mOptionList lines up with test indices because StartInternal appends labels in test
			// order.
			QuestionGroupManager.GetInstance ().SetCurrentTestName (mOptionList [testIndex]);

			mButtonCode0.interactable = false;
			mButtonCode1.interactable = false;
			mButtonCode2.interactable = false;
			mButtonCode3.interactable = false;

			mSecretCodeBuffer = string.Empty;

			// OK may have been hidden by the value-change handler for a blocked test, so it is
			// enabled and shown before its onClick runs.
			mButtonOK.enabled = true;
			mButtonOK.gameObject.SetActive (true);

			mButtonOK.onClick.Invoke ();
		}
	}

	/// <summary>
	/// Stores the new index, then, once OK exists, reports the test to QuestionGroupManager, or -1
	/// and a blank name when it is blocked, and shows OK and clears the warning only for open
	/// tests.
	/// </summary>
	private void DropdownTestSelectionOnValueChangeControl (Dropdown dropDownTestSelection)
	{
		mDropdownTestSelectionSelectedIndex = dropDownTestSelection.value;

		// mButtonOK stays null until StartInternal finds ButtonOK; until then only the index is
		// stored.
		if (mButtonOK != null) {
			bool isSelectionAllowed = IsSelectionAllowed (mDropdownTestSelectionSelectedIndex);

			QuestionGroupManager.GetInstance ().SetCurrentTestIndex (isSelectionAllowed ? mDropdownTestSelectionSelectedIndex : -1);
			QuestionGroupManager.GetInstance ().SetCurrentTestName (isSelectionAllowed ? mDropdownTestSelection.options [mDropdownTestSelectionSelectedIndex].text : " ");

			mButtonOK.interactable = isSelectionAllowed;
			mButtonOK.enabled = isSelectionAllowed;

			mButtonOK.gameObject.SetActive (isSelectionAllowed);

			mTextWarning.text = isSelectionAllowed ? string.Empty : TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_TEST_CODE_NEEDED);

			string textScore = string.Empty;

			mTextScore.text = textScore;

			// The code prompt switches to a confirmation message when an open test is chosen.
			GameObject textSecretCode = GameObject.Find ("TextSecretCode");

			if (textSecretCode!= null) {
				textSecretCode.GetComponent<Text> ().text = TextManager.GetInstance ().GetText (
					isSelectionAllowed ? TextManager.TextID.TEXT_ID_MENU_TEST_CODE_ENTERED : TextManager.TextID.TEXT_ID_MENU_TEST_OR_SECRET_CODE
				);
			}
		}
	}

	/// <summary>
	/// With false it does the full setup: it caches the dropdown, OK and code buttons and fills the
	/// options. With true it only rewrites texts and relies on mButtonOK from an earlier full call.
	/// </summary>
	private void StartInternal (bool isOnlyTextChanged)
	{
		GameObject dropDownTestSelectionGameObject = GameObject.Find ("DropdownTestSelection");

		if (dropDownTestSelectionGameObject != null) {
			if (!isOnlyTextChanged) {
				mDropdownTestSelection = dropDownTestSelectionGameObject.GetComponent<Dropdown> ();

				// Baseline for Update, taken before any popup list exists.
				mDropdownTestSelectionChildCount = mDropdownTestSelection.transform.childCount;

				mOptionList.Clear ();

				// Running count of labels per quiz level, used to number tests within each level.
				List<int> testMaxIdByQuizLevel = new List<int> ();

				for (int i = 0; i < (int)ConfigurationManager.GetNumberOfQuizLevels (); i++) {
					testMaxIdByQuizLevel.Add (0);
				}

				for (int i = 0; i < mTestQuizLevels.Count; i++) {
					// Labels are numbered per level: levels A, A, B give "A # 1", "A # 2", "B #
					// 1". Eclipse tests take their number from QuestionGroupManager instead, and
					// tests whose level lies outside the configured range get no label.
					if (QuestionGroupManager.GetInstance ().IsEclipseTestIndex (i)) {
						mOptionList.Add ("Eclipse # " + QuestionGroupManager.GetInstance ().GetEclipseTestNumber (i));
					} else if ((int)mTestQuizLevels [i] > -1 && (int)mTestQuizLevels [i] < (int)ConfigurationManager.GetNumberOfQuizLevels ()) {
						mOptionList.Add (QuestionGroupManager.GetInstance ().GetQuizLevelName (mTestQuizLevels [i]) + " # " + (1 + testMaxIdByQuizLevel [(int)mTestQuizLevels [i]]));

						testMaxIdByQuizLevel [(int)mTestQuizLevels [i]]++;
					}
				}

				mDropdownTestSelection.AddOptions (mOptionList);

				// Set before the listener is added, so this assignment does not call the handler.
				mDropdownTestSelection.value = mDropdownTestSelectionSelectedIndex;

				mDropdownTestSelection.onValueChanged.AddListener (delegate {
					DropdownTestSelectionOnValueChangeControl (mDropdownTestSelection);
				});
			}

			// GetComponentInChildren returns the first Text under the dropdown, and that one
			// receives the selection prompt.
			Text dropDownTestSelectionText = dropDownTestSelectionGameObject.GetComponentInChildren<Text> ();

			if (dropDownTestSelectionText != null) {
				dropDownTestSelectionText.text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_TEST_SELECTION);
			}
		}

		GameObject textMenuTestTitleGameObject = GameObject.Find ("TextMenuTestTitle");

		if (textMenuTestTitleGameObject != null) {
			textMenuTestTitleGameObject.GetComponent <Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_TEST_TITLE);
		}

		GameObject textWarningGameObject = GameObject.Find ("TextWarning");

		if (textWarningGameObject != null) {
			mTextWarning = textWarningGameObject.GetComponent<Text> ();
			mTextWarning.text = string.Empty;
		}

		GameObject textScoreGameObject = GameObject.Find ("TextScore");

		if (textScoreGameObject != null) {
			mTextScore = textScoreGameObject.GetComponent<Text> ();
			mTextScore.text = "0";
		}

		GameObject textSecretCodeGameObject = GameObject.Find ("TextSecretCode");

		if (textSecretCodeGameObject != null) {
			textSecretCodeGameObject.GetComponent <Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_MENU_TEST_OR_SECRET_CODE);
		}
			
		GameObject buttonOKGameObject = GameObject.Find ("ButtonOK");

		if (buttonOKGameObject != null) {
			if (!isOnlyTextChanged) {
				mButtonOK = buttonOKGameObject.GetComponent<Button> ();
			}

			mButtonOK.GetComponentInChildren<Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_GENERAL_ACCEPT);
		}

		GameObject buttonCancelGameObject = GameObject.Find ("ButtonCancel");

		if (buttonCancelGameObject != null) {
			buttonCancelGameObject.GetComponent<Button> ().GetComponentInChildren<Text> ().text = TextManager.GetInstance ().GetText (TextManager.TextID.TEXT_ID_GENERAL_CANCEL);
		}

		GameObject buttonCode0 = GameObject.Find ("ButtonCode0");

		if (buttonCode0 != null) {
			mButtonCode0 = buttonCode0.GetComponent <Button> ();
		}

		GameObject buttonCode1 = GameObject.Find ("ButtonCode1");

		if (buttonCode1 != null) {
			mButtonCode1 = buttonCode1.GetComponent <Button> ();
		}

		GameObject buttonCode2 = GameObject.Find ("ButtonCode2");

		if (buttonCode2 != null) {
			mButtonCode2 = buttonCode2.GetComponent <Button> ();
		}

		GameObject buttonCode3 = GameObject.Find ("ButtonCode3");

		if (buttonCode3 != null) {
			mButtonCode3 = buttonCode3.GetComponent <Button> ();
		}
	}

	/// <summary>
	/// A test is open when its index is in range, its level lies in [0, GetNumberOfQuizLevels()),
	/// and it is not among the last NUMBER_OF_ACCESS_BLOCKED_TESTS entries. With 40 tests, index 27
	/// passes (27 + 12 = 39 &lt; 40) and index 28 fails (40 is not below 40).
	/// </summary>
	public bool IsSelectionAllowed (int index)
	{
		bool isSelectionAllowed = false;

		if (
			index >= 0 && 
			index < mTestQuizLevels.Count && 
			((int)mTestQuizLevels [index]) >= 0 && 
			((int)mTestQuizLevels [index]) < (int)ConfigurationManager.GetNumberOfQuizLevels () &&
			index + NUMBER_OF_ACCESS_BLOCKED_TESTS < mTestQuizLevels.Count
		) {
			isSelectionAllowed = true;
		}

		return isSelectionAllowed;
	}
}
