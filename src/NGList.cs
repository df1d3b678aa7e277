using UnityEngine;

public class NGList : MonoBehaviour
{
	// Banned words for names; the scene fills them.
	public string[] ngword;
}
