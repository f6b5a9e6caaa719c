using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class ActivityProxy : Proxy {
	public new const string NAME = "ActivityProxy";
	public ActivityProxy() : base(NAME) {}
}
public class AllianceGiftProxy : Proxy {
	public new const string NAME = "AllianceGiftProxy";
	public AllianceGiftProxy() : base(NAME) {}
}
public class AllianceHelpProxy : Proxy {
	public new const string NAME = "AllianceHelpProxy";
	public AllianceHelpProxy() : base(NAME) {}
}
public class AllianceResearchProxy : Proxy {
	public new const string NAME = "AllianceResearchProxy";
	public AllianceResearchProxy() : base(NAME) {}
}
public class AllianceStoreProxy : Proxy {
	public new const string NAME = "AllianceStoreProxy";
	public AllianceStoreProxy() : base(NAME) {}
}
public class AllianceTipProxy : Proxy {
	public new const string NAME = "AllianceTipProxy";
	public AllianceTipProxy() : base(NAME) {}
}
public class AssetBundleProxy : Proxy {
	public new const string NAME = "AssetBundleProxy";
	public AssetBundleProxy() : base(NAME) {}
}
public class BlockListProxy : Proxy {
	public new const string NAME = "BlockListProxy";
	public BlockListProxy() : base(NAME) {}
}
public class BroadcastProxy : Proxy {
	public new const string NAME = "BroadcastProxy";
	public BroadcastProxy() : base(NAME) {}
}
public class BuildingProxy : Proxy {
	public new const string NAME = "BuildingProxy";
	public BuildingProxy() : base(NAME) {}
}
public class ChatProxy : Proxy {
	public new const string NAME = "ChatProxy";
	public ChatProxy() : base(NAME) {}
}
public class EquipProxy : Proxy {
	public new const string NAME = "EquipProxy";
	public EquipProxy() : base(NAME) {}
}
public class HospitalProxy : Proxy {
	public new const string NAME = "HospitalProxy";
	public HospitalProxy() : base(NAME) {}
}
public class KtProxy : Proxy {
	public new const string NAME = "KtProxy";
	public KtProxy() : base(NAME) {}
}
public class MarchProxy : Proxy {
	public new const string NAME = "MarchProxy";
	public MarchProxy() : base(NAME) {}
}
public class MessageProxy : Proxy {
	public new const string NAME = "MessageProxy";
	public MessageProxy() : base(NAME) {}
}
public class PushNotificationProxy : Proxy {
	public new const string NAME = "PushNotificationProxy";
	public PushNotificationProxy() : base(NAME) {}
}
public class QuickShopProxy : Proxy {
	public new const string NAME = "QuickShopProxy";
	public QuickShopProxy() : base(NAME) {}
}
public class SceneProxy : Proxy {
	public new const string NAME = "SceneProxy";
	public SceneProxy() : base(NAME) {}
}
public class SevenDaysLoginProxy : Proxy {
	public new const string NAME = "SevenDaysLoginProxy";
	public SevenDaysLoginProxy() : base(NAME) {}
}
public class SimpleTimerInvokeProxy : Proxy {
	public new const string NAME = "SimpleTimerInvokeProxy";
	public SimpleTimerInvokeProxy() : base(NAME) {}
}
public class TroopProxy : Proxy {
	public new const string NAME = "TroopProxy";
	public TroopProxy() : base(NAME) {}
}
public class TutorialProxy : Proxy {
	public new const string NAME = "TutorialProxy";
	public TutorialProxy() : base(NAME) {}
}
public class VIPProxy : Proxy {
	public new const string NAME = "VIPProxy";
	public VIPProxy() : base(NAME) {}
}
public class WatcherTowerProxy : Proxy {
	public new const string NAME = "WatcherTowerProxy";
	public WatcherTowerProxy() : base(NAME) {}
}
public class WishingTreeProxy : Proxy {
	public new const string NAME = "WishingTreeProxy";
	public WishingTreeProxy() : base(NAME) {}
}
public class WorkerProxy : Proxy {
	public new const string NAME = "WorkerProxy";
	public WorkerProxy() : base(NAME) {}
}
