/// <summary>
/// Whether the review prompt has been shown; saved as an int in PlayerPrefs.
/// </summary>
public enum ReviewState {
	On,
	Off
}
