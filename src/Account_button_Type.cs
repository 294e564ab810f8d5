/// <summary>
/// Namespace of the account button types; UseVipOrChallengeBookWindow imports it.
/// </summary>
namespace Account_button_Type
{
}
