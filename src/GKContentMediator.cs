using SELSAVIO.MVC;

/// <summary>
/// Mediator of a GKContent: OnCreate receives the data the content was opened with.
/// </summary>
public class GKContentMediator : Mediator
{
	public GKContentMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
	{
	}

	public override void OnRegister()
	{
		GKContent content = m_viewComponent as GKContent;
		if (content != null)
		{
			content.mediator = this;
		}
	}

	public void Create(object data)
	{
		OnCreate(data);
	}

	protected virtual void OnCreate(object data)
	{
	}

	/// <summary>Sets the title of the window that holds the content.</summary>
	public void SetTitle(string title)
	{
		GKContent content = m_viewComponent as GKContent;
		if (content != null && content.window != null)
		{
			content.window.SetTitle(title);
		}
	}
}
