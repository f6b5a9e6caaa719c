/*
 * Applies and reports reward payloads: SeedRewards passes the inventory to ItemProxy,
 * GetChangeRewards computes per-item differences, and the two Notify methods open the obtain
 * dialog with items built by ItemProxy.ItemsDValue.
 */
using System.Collections.Generic;
using SELSAVIO.MVC;
using GK.Net;
using GKClient;
using GKServer;
using GKView;
using UnityEngine;

public class GameRewardsProxy : Proxy
{
    public new const string NAME = "GameRewardsProxy";

    public GameRewardsProxy() : base(NAME){}

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    public static GameRewardsProxy Instance{
        get{
            return Facade.Instance.RetrieveProxy(NAME) as GameRewardsProxy;
        }
    }

    public void SeedRewards(ApiReceiveRewardsVO rewards)
    {
        ItemProxy.Instance.ChangePlayerItems(rewards.inventory);
    }

    public Dictionary<string, int> GetChangeRewards(ApiReceiveRewardsVO rewards){
        Dictionary<string, int> result = new Dictionary<string, int>();
        if (rewards.inventory != null)
        {
            foreach (KeyValuePair<string, int> kv in rewards.inventory)
            {
                // Each key is parsed as an item ID, and the result is the payload count minus the
                // count the player holds now, so 15 in the payload with 10 held gives 5. A null
                // inventory yields an empty dictionary.
                int count = ItemProxy.Instance.getPlayerItemCount(int.Parse(kv.Key));
                result.Add(kv.Key, kv.Value - count);
            }
        }

        return result;
    }

    public void NotifyBreakObtainView(ApiReceiveRewardsVO rewards)
    {
        List<ItemVO> items = ItemProxy.Instance.ItemsDValue(rewards.inventory);
        GKFrameManager.Instance.Show("obtain_dialog", "obtain_content", new ObtainViewVO(items, true), "transformwindow");
    }

    public void NotifyChestObtainView(ApiReceiveRewardsVO rewards)
    {
        List<ItemVO> items = ItemProxy.Instance.ItemsDValue(rewards.inventory);
        GKFrameManager.Instance.Show("obtain_dialog", "obtain_content", new ObtainViewVO(items, true), "transformwindow");
    }

}
