/*
 * Sent under one name whatever result is, so listeners must check result.
 */
using SELSAVIO.MVC;

/// <summary>The platform sign-in result.</summary>
public class SDKNotification : Notification
{
	public const string NAME = "SDK_LOGIN_SUCCESS";
	public bool result;

	public SDKNotification(bool result) : base(NAME)
	{
		this.result = result;
	}
}
