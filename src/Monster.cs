using UnityEngine;

/// <summary>
/// A monster model; its animator takes the "idle" and "attack" triggers.
/// </summary>
public class Monster : MonoBehaviour
{
	public Animator animator;

	void Awake()
	{
		if (animator == null)
		{
			animator = GetComponent<Animator>();
		}
	}
}
