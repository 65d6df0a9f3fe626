/*
 * Names the players' gamepads by index: the first player's is 0, the second's 1.
 */
public class GamepadManager {
	public enum PlayerID {
		PLAYER_ID_NONE = -1,
		PLAYER_ID_0 = 0,
		PLAYER_ID_1,
		PLAYER_ID_2,
		PLAYER_IDS
	};
}
