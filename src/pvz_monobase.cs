using UnityEngine;

/// <summary>
/// Base of the project's MonoBehaviours.
/// </summary>
public class pvz_monobase : MonoBehaviour
{
}
