/// <summary>
/// Tool uses by position: UseVipCard is 0, UseChallengeBook is 1.
/// </summary>
public enum UseToolType
{
	UseVipCard,
	UseChallengeBook,
}
