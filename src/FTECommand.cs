using SELSAVIO.MVC;

/// <summary>
/// Registers the tutorial's commands. The tutorial's own steps are not part of the project; its
/// two commands are registered with the main game's (MainGameCommand), so this leaves them be.
/// </summary>
public class FTECommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
	}
}
