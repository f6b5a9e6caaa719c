/*
 * Forwards the cave monster requests, with their callbacks, straight to NetProxy. The latest
 * server state of the monster is kept in one CaveMonsterInfo, updated through SeedMonsterInfo.
 * CaveMonsterInfo pairs that server data with its matching static MonsterGameGDS entry to give a
 * name and a health fraction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKClient;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.Net.ServerPacket;
using LitJson;
using SELSAVIO.I18N;

public class SmallGameProxy : Proxy {

	public const string NAME = "SmallGameProxy";	
	
    /// <summary>
    /// Created up front, so CaveInfo is never null, but its api and gds stay null until the first
    /// SeedMonsterInfo.
    /// </summary>
    private CaveMonsterInfo currentMonster = new CaveMonsterInfo();
	
	public SmallGameProxy() : base(NAME) {
	}
	
	/// <summary>Called when the proxy instance is registered</summary>
	public override void OnRegister() {}
	/// <summary>Called when the proxy instance is removed</summary>
	public override void OnRemove() {}
	public static SmallGameProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as SmallGameProxy;	}
	}
	
	public void GetMonsterInfo(Action showIndicator,Action hideIndicator){
		NetProxy.Instance.GetCaveMonsterInfo(showIndicator,hideIndicator);
	}

	public void SeedMonsterInfo(ApiCaveMonsterVO caveInfo){

        currentMonster.Seed(caveInfo);

	}
	public CaveMonsterInfo CaveInfo{
		get{
            return currentMonster;
		}
	}


	public void Attack(Action<Dictionary<string,int>> callback,Action<SELSAVIO.Net.ServerPacket.Error> error){
		NetProxy.Instance.AttackCaveMonster(callback,error);		
	}

			
	public void SwitchMode(int mode,Action callback,Action<SELSAVIO.Net.ServerPacket.Error> error){
		NetProxy.Instance.SwitchAttackCaveMode(mode,callback,error);	
	}

	/// <summary>
	/// Claim the specified callback and rewardCallback.
	/// </summary>
	/// <param name="callback">Callback.</param>
	/// <param name="rewardCallback">Reward callback. resultType=1 resultId=金子数  resultType=2 resultId=buff类型 </param>
	public void Claim(Action callback,Action<Dictionary<string,int>> rewardCallback,Action<SELSAVIO.Net.ServerPacket.Error> error){
		NetProxy.Instance.ClaimCaveMonstReward(callback,rewardCallback,error);
	}

	public void OpenChest(int no,int slot_id,Action callback,Action<SELSAVIO.Net.ServerPacket.Error> error){
		NetProxy.Instance.OpenCaveMonstChest(no,slot_id,callback,error);		
	}

	public bool isFree(){
		// Not free before any data has been seeded; free once free_left_seconds is 0 or below.
		if(CaveInfo.api==null){return false;}
		return CaveInfo.api.free_left_seconds<=0;
	}

	public int SwordCount{
		get{

			return 0;
		}
	}

	public int KeyCount{
		get{			
			return 0;
		}
	}

	public List<ItemVO> GetItemList{
		get{
			List<ItemVO> all = new List<ItemVO>();
			return all;
		}
	}
}

public class CaveMonsterInfo{
    public MonsterGameGDS gds;
    public ApiCaveMonsterVO api;

    public CaveMonsterInfo(){

    }

    public string name{
        get{
            return gds.NAME.T();
        }
    }

    public float hpPercent{
        get{
            // The 1.0f factor makes the division floating-point, e.g. mon_hp 250 of HP 1000 gives
            // 0.25.
            return api.mon_hp*1.0f / gds.HP;
        }
    }

    public void Seed(ApiCaveMonsterVO info){
        // The static entry is searched only on the first seed or when the monster type changes; if
        // no entry has that ID, List.Find leaves gds null.
        if(api==null || api.mon_type_id!=info.mon_type_id){
            gds = GDSManager.Instance.monsterGameGDS.Find(t=>t.ID == info.mon_type_id);
        }
        api = info;
        
    }

}
