/// <summary>
/// Bonus button kinds; GameScene marks the daily reward button DAILY_REWARD.
/// </summary>
public enum BonusButtonType {
	NONE,
	DAILY_REWARD
}
