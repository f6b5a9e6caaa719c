/*
 * Maps the two frame notifications to handlers that cast each one to its concrete type and pass
 * its fields on to the GKFrame view component.
 */
using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Opens and closes the frame's windows on ShowFrameNotication / HideFrameNotication.
/// </summary>
public class GKFrameMediator : Mediator
{
	public new const string NAME = "GKFrameMediator";

	public GKFrameMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	GKFrame Frame
	{
		// The as cast gives null when the view component is missing or is not a GKFrame, and both
		// handlers then do nothing.
		get { return m_viewComponent as GKFrame; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, Action<INotification>> interest = new Dictionary<string, Action<INotification>>();
		interest.Add(ShowFrameNotication.NAME, OnShow);
		interest.Add(HideFrameNotication.NAME, OnHide);
		return interest;
	}

	void OnShow(INotification notification)
	{
		// This is a hard cast, so another notification type sent under this name throws here.
		ShowFrameNotication show = (ShowFrameNotication)notification;
		if (Frame != null)
		{
			Frame.Show(show.id, show.contentId, show.data, show.styleId);
		}
	}

	void OnHide(INotification notification)
	{
		if (Frame != null)
		{
			Frame.Hide(((HideFrameNotication)notification).id);
		}
	}
}
