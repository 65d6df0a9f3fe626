/*
 * The "3, 2, 1" countdown shown on the image timer before a question.
 * Its duration is part of the question timer's lead-in.
 */
public class PlayerLeadershipControl {
	public const float COUNTDOWN_SECONDS_DURATION = 3.0f;
}
