/// <summary>
/// Two decoration kinds: NONE and ADDITION.
/// </summary>
public enum DecorationType {
	NONE,
	ADDITION
}
