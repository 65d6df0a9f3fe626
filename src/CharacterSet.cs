/*
 * Unity component whose only data is an Inspector-editable string of valid characters.
 */
using UnityEngine;

public class CharacterSet : MonoBehaviour {
	public string mValidCharacters = "";
}
