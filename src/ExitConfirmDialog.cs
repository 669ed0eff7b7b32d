using UnityEngine;
using System;

/// <summary>
/// Mono exit confirm dialog.
/// </summary>
[System.Serializable]
public class ExitConfirmDialog : MonoBehaviour
{
	/// <summary>
	/// Main has an empty body, so calling it has no effect.
	/// </summary>
	public void Main()
	{
	}
}
