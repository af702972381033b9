/// <summary>
/// Music and sound-effect setting; saved as an int in PlayerPrefs.
/// </summary>
public enum AudioState {
	turnOn,
	turnOff
}
