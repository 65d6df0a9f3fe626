/*
 * Unity component holding four Selectable references, one per direction, with an enum naming those
 * directions as 0 to 3.
 */
using UnityEngine;

public class NeighbourSet : MonoBehaviour {
	public enum ButtonNeighbour {
		BUTTON_NEIGHBOUR_NONE = -1,

		BUTTON_NEIGHBOUR_UP = 0,
		BUTTON_NEIGHBOUR_DOWN,
		BUTTON_NEIGHBOUR_LEFT,
		BUTTON_NEIGHBOUR_RIGHT,

		BUTTON_NEIGHBOURS
	};

	public UnityEngine.UI.Selectable mUp;
	public UnityEngine.UI.Selectable mDown;
	public UnityEngine.UI.Selectable mLeft;
	public UnityEngine.UI.Selectable mRight;
}
