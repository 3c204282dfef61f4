using UnityEngine;

/// <summary>
/// Marks the scene's speed detector, which GamePlayUIController looks up at its start.
/// </summary>
public class SpeedDetector : MonoBehaviour {

}
