using System.Collections.Generic;
using UnityEngine;

public static class GameObjectExtensions
{
	// Every GameObject below obj, each followed by its own children, so rows keep their order.
	public static List<GameObject> GetChildren(this GameObject obj)
	{
		var children = new List<GameObject>();
		foreach (Transform child in obj.transform)
		{
			children.Add(child.gameObject);
			children.AddRange(child.gameObject.GetChildren());
		}
		return children;
	}
}
