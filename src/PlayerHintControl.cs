/*
 * The hint shown to the player before the choices can be answered.
 * Its duration is part of the question timer's lead-in.
 */
public class PlayerHintControl {
	public const float PLAYER_HINT_SECONDS_DURATION = 2.0f;
}
