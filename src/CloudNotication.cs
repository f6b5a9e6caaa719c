using System;
using SELSAVIO.MVC;

/// <summary>Starts the cloud transition; callback runs when it has covered the screen.</summary>
public class CloudNotication : Notification
{
	public Action callback;

	public CloudNotication(string name, Action callback) : base(name)
	{
		this.callback = callback;
	}
}
