/*
 * A data-free notification whose name the sender supplies.
 */
using SELSAVIO.MVC;

public class UpdateMapNotication : Notification
{
	public UpdateMapNotication(string name) : base(name) { }
}
