using UnityEngine;

/// <summary>
/// A reward of the level-up dialog: its icon and count label, which the collect effect flies.
/// </summary>
public class PlayerLevelupItem : MonoBehaviour
{
	public UITexture ico;
	public UILabel number;
}
