/// <summary>
/// Pairs old and new OrganismsInfo; being a struct, assigning it copies both fields.
/// </summary>
public struct levelupObj
{
    public OrganismsInfo Orginfo_old;
    public OrganismsInfo Orginfo_after;
}
