/*
 * State that outlives a scene: the level chosen in the menu, and the UI scale the main menu worked
 * out for the screen.
 */
public class Static {

	public static Level level;
	public static float UI_SCALE = 1;
}
