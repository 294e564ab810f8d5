using UnityEngine;

/// <summary>
/// 资源加载：按路径从 Resources 读取资源。
/// </summary>
public class ResourceManager
{
	/// <summary>
	/// Loads a resource by its path under Resources; null when there is none.
	/// </summary>
	public static UnityEngine.Object LoadResource(string path)
	{
		return Resources.Load(path);
	}
}
