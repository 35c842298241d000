/// <summary>
/// Kind of weapon a cat component stands for; a dropped pickup carries it to show the matching
/// model and to re-enable a weapon of the same kind.
/// </summary>
public enum CatComponentType
{
    HAIR_CANNON,
    SUPER_CATTIGATOR,
    DRY_FOODZY
}
