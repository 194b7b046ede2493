using UnityEngine;

/// <summary>
/// Provides extentions methods for GameObject.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Whether or not the GameObject has a Component.
	/// </summary>
	/// <param name="self">This GameObject.</param>
	public static bool HasComponent<T>(this GameObject self) where T : Component
	{
		return self.GetComponent<T>() != null;
	}
}
