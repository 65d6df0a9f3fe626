/*
 * The bumper that announces a question before its hint.
 * Its duration is part of the question timer's lead-in.
 */
public class BumperControl {
	public const float BUMPER_SECONDS_DURATION = 1.0f;
}
