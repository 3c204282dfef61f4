using UnityEngine;

/// <summary>
/// The taxi's script, which HoodScript looks up.
/// </summary>
public class RayCastControllerScript : MonoBehaviour
{

	[HideInInspector]
	public int currentPassengers;

	public void LevelCompleteCoroutine ()
	{
	}
}
