/// <summary>
/// Holds the background music time in one static field, shared across scenes.
/// </summary>
public class Constants {

		public static float backgroungMusicTime;
}
