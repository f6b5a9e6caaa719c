/// <summary>
/// Payment callback JSON; a status of ok, in any letter case, means success.
/// </summary>
public class PAYMENT_RESULT
{
	public string status;

	public string error;
}
