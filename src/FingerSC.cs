using UnityEngine;

/// <summary>
/// The finger's script, enabled once a level is solved outside the classic mode.
/// </summary>
public class FingerSC : MonoBehaviour {
}
