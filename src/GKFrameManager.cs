/*
 * Lets other code open and close windows by sending show and hide notifications, and reaches the
 * frame view through the GKFrameMediator, caching it after first use.
 */
using UnityEngine;
using SELSAVIO.MVC;

public class GKFrameManager : Proxy
{
	public new const string NAME = "GKFrameManager";

	private GKFrame _gkFrame;

	public GKFrameManager() : base(NAME){}

	public override void OnRemove ()
	{
	}
	
	public override void OnRegister ()
	{
	}

	public static GKFrameManager Instance{
		get{
			return Facade.Instance.RetrieveProxy(NAME) as GKFrameManager;
		}
	}

	public void Show(string id,string contentId,object data=null,string styleId="popwindow"){
		SendNotification (new ShowFrameNotication (id, contentId, data, styleId));
	}

	public void Hide(string id){
		SendNotification (new HideFrameNotication (id));
	}

	public bool HaveOpenWindow {
		get {
			return GKFrame.HaveOpenWindows;
		}
	}

	public GKFrame GKFrame{
		get{
			if(_gkFrame==null){
				// Fetched on first access and cached; later calls reuse the same frame.
				_gkFrame = (Facade.RetrieveMediator("GKFrameMediator") as GKFrameMediator).ViewComponent as GKFrame;
			}
			return _gkFrame;
		}
	}
}
