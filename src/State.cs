/*
 * Shared string constants naming the UI windows and the game states (main, pause, result), so
 * callers compare against identical values.
 */
using UnityEngine;

public static class State{
	/*
	 Title window
	 */
	public const string TITLE_WINDOW = "Title";
	/*
	 Game window
	 */
	public const string GAME_WINDOW = "Game";
	public const string ITEM_WINDOW = "Item";
	public const string GALLERY_WINDOW = "Gallery";
	public const string AD_WINDOW = "Ad";
	public const string TUTORIAL_WINDOW = "Tutorial";
	/*
	 Game state
	 */
	public const string GAME_MAIN = "Main";
	public const string GAME_PAUSE = "Pause";
	public const string GAME_RESULT = "Result";
}
