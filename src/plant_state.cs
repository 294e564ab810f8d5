/// <summary>
/// States valued explicitly from waitForAttack 0 to dead 4; zero is the default.
/// </summary>
public enum plant_state
{
    waitForAttack = 0,
    Attacking = 1,
    AttackActionOver = 2,
    AttackOver = 3,
    dead = 4,
}
