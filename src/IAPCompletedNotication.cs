/*
 * Carries a finished purchase's iapId under a name the sender chooses.
 */
using SELSAVIO.MVC;

public class IAPCompletedNotication : Notification
{
	public int iapId;

	public IAPCompletedNotication(string name, int iapId) : base(name)
	{
		this.iapId = iapId;
	}
}
