/// <summary>
/// Two actions with implicit values: UpGradeTalent is 0, TalentReset is 1.
/// </summary>
public enum TalentWinBtnType
{
	UpGradeTalent,
	TalentReset,
}
