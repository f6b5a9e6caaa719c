/*
 * Builds a tab-to-items map from GDSManager.storeGDS, with tab HOT_TAB holding every item whose
 * hot number is positive. SeedStore must run before storeMap is read; the price, hot-number and
 * tab-name lookups query storeGDS directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKClient;
using SELSAVIO.MVC;
using GKServer;
using SELSAVIO.Net.ServerPacket;
using SELSAVIO.I18N;

public class StoreProxy : Proxy {

	public const string NAME="StoreProxy";
	public const int HOT_TAB = 0;

	private Dictionary<int,List<StoreVO>> _stores;

	public StoreProxy():base(NAME){
        _stores = new Dictionary<int, List<StoreVO>>();
	}

	/// <summary>Called when the proxy instance is registered</summary>
	public override void OnRegister() {}
	/// <summary>Called when the proxy instance is removed</summary>
	public override void OnRemove() {}
	public static StoreProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as StoreProxy;	}
	}

    public void SeedStore(){
        List<StoreGDS> all = GDSManager.Instance.storeGDS;
        // Sorts the shared storeGDS list in place by TAB, then ORDER; the grouping loop below
        // needs equal tabs to be adjacent.
        all.Sort((StoreGDS t1,StoreGDS t2)=>{
            if(t1.TAB > t2.TAB){
                return 1;
            }else if(t1.TAB<t2.TAB){
                return -1;
            }else{
                if(t1.ORDER<t2.ORDER){
                    return -1;
                }else if(t1.ORDER>t2.ORDER){
                    return 1;
                }else{
                    return 0;
                }
            }
        });
        List<StoreVO> hots = new List<StoreVO>();
        foreach(StoreGDS sgds in all){
            StoreVO so = new StoreVO();
            so.Seed(sgds);
            if(so.hotNum > 0){
                
                hots.Add(so);
            }
        }
        if(hots.Count>0){
            
            // Ascending by hotNum; List.Sort is not stable, so items with equal hot numbers may
            // come in any order.
            hots.Sort((StoreVO t1,StoreVO t2)=>{
                if(t1.hotNum > t2.hotNum){
                    return 1;
                }
                else if(t1.hotNum < t2.hotNum){
                    return -1;
                }
                else{
                    return 0;
                }
            });
            // Dictionary.Add throws ArgumentException for a key already present, so a second
            // SeedStore call fails.
            _stores.Add(HOT_TAB,hots);
        }
        // Start value before any group; svos is still null then, so nothing is stored for it. E.g.
        // sorted tabs [1,1,2] give {1:[a,b], 2:[c]}, with the last group stored after the loop.
        int current = -888;
        List<StoreVO> svos=null;
        foreach(StoreGDS sgds in all){            
            if(current != sgds.TAB){
                if(svos != null){
                    _stores.Add(current,svos);                    
                }
                svos = new List<StoreVO>();
                current = sgds.TAB;
            }
            StoreVO storeVO = new StoreVO();
            storeVO.Seed(sgds);
            svos.Add(storeVO);
        }
        //最后一个
        if(svos!=null && svos.Count>0){
            
            _stores.Add(current,svos);
        }

    }

    public int getStorePrice(int id){
        // Linear search; an unknown id gives 0.
        StoreGDS sgds = GDSManager.Instance.storeGDS.Find(s=>s.ID==id);
        if(sgds==null){
            return 0;
        }
        return sgds.STORE_PRICE;     
    }

    public int getHotNum(int id){
        StoreGDS sgds = GDSManager.Instance.storeGDS.Find(s=>s.ID==id);
        if(sgds==null){
            return 0;
        }
        return sgds.HOT_NUM;
    }

    public string getTabName(int tab){
        // The tab number becomes an enum name, lower-cased and prefixed for translation; a number
        // with no enum member keeps its digits, e.g. 'common.7'.
        StoreTabConstants type = (StoreTabConstants)tab;
		return  ("common."+type.ToString().ToLower()).T();
    }

    public Dictionary<int,List<StoreVO>> storeMap{
        get{
            return _stores;
        }
    }
}
