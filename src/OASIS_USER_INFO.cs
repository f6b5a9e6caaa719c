/// <summary>
/// Fields filled from the login callback's JSON; a non-empty error or errorMsg marks the login as
/// failed.
/// </summary>
public class OASIS_USER_INFO
{
	public string userID;

	public string token;

	public string userType;

	public string platform;

	public string platformToken;

	public string serverID;

	public string serverName;

	public string serverType;

	public string roleID;

	public string username;

	public string error;

	public string errorMsg;

	public string operation;
}
