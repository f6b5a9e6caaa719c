using SELSAVIO.MVC;

public class SoundCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		InitSound();
	}

	private void InitSound()
	{

		// Sets only the loading progress step.
		StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_SOUND; //for loading step


	}

}
