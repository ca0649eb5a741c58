/// <summary>
/// Clip groups; SoundEngine.playClip plays only ADDITIONAL_EFECTS.
/// </summary>
public enum ClipType {
	ADDITIONAL_EFECTS
}
