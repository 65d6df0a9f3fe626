/*
 * Joystick and keyboard navigation between Selectables. One joystick is in charge at a time, the
 * first ("1") or the second ("2"). Its axes move the selection along the NeighbourSet links of the
 * selected object, Fire1 clicks the selected button, and Fire3 to Fire6 click the choice buttons
 * named for them. A screen names the Selectable that is selected first; CancelCurrentStatus clears
 * the selection and the choice buttons.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class NavigationManager : SingletonMonoBehaviour<NavigationManager> {
	private const float AXIS_THRESHOLD = 0.33f;
	private static readonly string[] CHOICE_BUTTON_NAMES = { "Fire3", "Fire4", "Fire5", "Fire6" };

	private bool mIsSecondJoystickInCharge = false;
	private string mStartSelectableName = string.Empty;
	private GameObject mSelected = null;
	private Dictionary<string, string> mSelectableNamesForChoiceButtons = new Dictionary<string, string>();
	private bool mIsAxisHeld = false;

	public void SetSecondJoystickInCharge(bool isSecondJoystickInCharge) {
		mIsSecondJoystickInCharge = isSecondJoystickInCharge;
	}

	public void SetStartSelectableNameInCurrentScene(string selectableName) {
		mStartSelectableName = selectableName;
		mSelected = GameObject.Find(selectableName);
	}

	public void SetSelectableNameForChoiceButton(string choiceButtonName, string selectableName) {
		mSelectableNamesForChoiceButtons[choiceButtonName] = selectableName;
	}

	public bool IsEnabled() {
		return enabled;
	}

	/// <summary>
	/// The text typed so far in the selected input field, so that a screen can show a password that
	/// is entered with the joystick.
	/// </summary>
	public string GetLastPasswordInput() {
		return mSelected != null && mSelected.GetComponent<InputField>() != null ? mSelected.GetComponent<InputField>().text : string.Empty;
	}

	public void CancelCurrentStatus() {
		mStartSelectableName = string.Empty;
		mSelected = null;
		mSelectableNamesForChoiceButtons.Clear();
	}

	void Update() {
		string joystick = mIsSecondJoystickInCharge ? "2" : "1";

		if (mSelected == null && mStartSelectableName != string.Empty) {
			mSelected = GameObject.Find(mStartSelectableName);
		}

		float horizontal = Input.GetAxisRaw(joystick + "Horizontal");
		float vertical = Input.GetAxisRaw(joystick + "Vertical");
		bool isAxisPushed = Mathf.Abs(horizontal) > AXIS_THRESHOLD || Mathf.Abs(vertical) > AXIS_THRESHOLD;
		// One move per push: the axis must come back to the centre before the next move.
		if (isAxisPushed && !mIsAxisHeld && mSelected != null && mSelected.GetComponent<NeighbourSet>() != null) {
			NeighbourSet neighbourSet = mSelected.GetComponent<NeighbourSet>();
			Selectable next = vertical > AXIS_THRESHOLD ? neighbourSet.mUp : vertical < -AXIS_THRESHOLD ? neighbourSet.mDown :
				horizontal < -AXIS_THRESHOLD ? neighbourSet.mLeft : neighbourSet.mRight;
			if (next != null && next.gameObject.activeInHierarchy) {
				mSelected = next.gameObject;
			}
		}
		mIsAxisHeld = isAxisPushed;

		if (Input.GetButtonDown(joystick + "Fire1") && mSelected != null) {
			Click(mSelected);
		}

		foreach (string choiceButtonName in CHOICE_BUTTON_NAMES) {
			string selectableName;
			if (Input.GetButtonDown(joystick + choiceButtonName) && mSelectableNamesForChoiceButtons.TryGetValue(choiceButtonName, out selectableName) && selectableName != string.Empty) {
				Click(GameObject.Find(selectableName));
			}
		}
	}

	private void Click(GameObject selectable) {
		if (selectable != null && selectable.GetComponent<Button>() != null && selectable.GetComponent<Button>().interactable) {
			selectable.GetComponent<Button>().onClick.Invoke();
		}
	}
}
