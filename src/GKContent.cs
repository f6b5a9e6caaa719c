using UnityEngine;

/// <summary>
/// A screen shown inside a window (or the quick window); its mediator fills it when it opens.
/// </summary>
public class GKContent : MonoBehaviour
{
	public GKWindow window;
	/// <summary>Set by the content's mediator when it registers.</summary>
	public GKContentMediator mediator;

	/// <summary>Hands the open data to the mediator's OnCreate.</summary>
	public virtual void Open(object data)
	{
		if (mediator != null)
		{
			mediator.Create(data);
		}
	}
}
