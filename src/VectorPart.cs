/// <summary>
/// 载体的分量枚举
/// </summary>
public enum VectorPart
{
    /// <summary>
    /// Implicit values map X, Y and Z to 0, 1 and 2 in declaration order.
    /// </summary>
    X,
    Y,
    Z
}
