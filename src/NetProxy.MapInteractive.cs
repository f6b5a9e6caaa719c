/*
 * Sends map interaction requests: finding cells or positions of a given kind, and reading, placing
 * and activating alliance territory buildings. Building replies are pushed into
 * AllianceTerritoryProxy. After that, the info request sends "update_alliance_city_status", and
 * placement also refreshes player config and resources. FindEntityCell and FindGPSList post to the
 * same endpoint and differ in the fields they send and how they read the reply. Some calls show a
 * net indicator keyed by their endpoint before sending.
 */
using System.Collections.Generic;
using System;
using GK.Net;
using GKServer;
using GKClient;
using UnityEngine;

/** 大地图交互API */
public partial class NetProxy
{
    /** 查找地图上的某个属性的地块 */
    public void FindEntityCell(Action<int[]> callback, int type = 0, int level = 0)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();

        // With type 0, neither obj_type nor obj_level is sent, so the body is empty and level is
        // ignored. For example, type 5 with level 3 posts both fields.
        if (type != 0)
        {
            postData.Add("obj_type", type);
            postData.Add("obj_level", level);
        }
        GKNet.Instance.Send<FindCellVO>(
            NetAPI.GAME_SERVER,
            NetAPI.NOBLE_RUNE_FIND_ENTITY_CELL,
            postData,
            delegate(FindCellVO receive) {
                if (callback != null)
                {
                    // The found cell is returned as a two-element array, with x first and then y.
                    callback(new int[]{receive.fte_pos.x, receive.fte_pos.y});
                }
            }
        );
    }

    /** 获取联盟领地建筑信息 */
    public void GetAllianceBuildingInfo(int type, NetIndicatorVO vo = null)
    {
        // A single type is wrapped into a one-element array and routed through the array overload;
        // for example, 7 becomes [7].
        GetAllianceBuildingInfo(new int[] { type }, vo);
    }

    public void GetAllianceBuildingInfo(int[] types, NetIndicatorVO vo = null)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["building_type"] = types;

        NetIndicatorManager.Instance.ShowIndicator (NetAPI.ALLIANCE_BUILDING_INFO, vo);

        GKNet.Instance.Send<AllianceBuildingResponseVO>(
                        NetAPI.GAME_SERVER,
            NetAPI.ALLIANCE_BUILDING_INFO,
            postData,
            delegate(AllianceBuildingResponseVO receive) {
                // The same types array that was posted is passed to SeedTerritoryInfo with the
                // reply, and the notification is sent only after seeding.
                AllianceTerritoryProxy.Instance.SeedTerritoryInfo(receive, types);
                this.SendNotification(new DefaultNotication("update_alliance_city_status"));
            }
        );
    }
    /** 获取联盟建筑详细信息 */
    public void GetAllianceBuildingDetails(long objId, Action<AllianceBuildingResultVO> callBack, NetIndicatorVO vo = null)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["building_objid"] = objId;
        NetIndicatorManager.Instance.ShowIndicator(NetAPI.ALLIANCE_BUILDING_DETAILS, vo);
        GKNet.Instance.Send<AllianceBuildingDetailsResponeVO>(
            NetAPI.GAME_SERVER,
            NetAPI.ALLIANCE_BUILDING_DETAILS,
            postData,
            delegate(AllianceBuildingDetailsResponeVO receive) {
                if (callBack != null)
                {
                    callBack(receive.detail);
                }
            }
        );
    }

    /** 放置需要地图位置的建筑 */
    public void PlaceAllianceBuilding(int x, int y, int typeId, long objId, int use_gold, Action callback, int scene_obj_type)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["x"] = x;
        postData["y"] = y;
        postData["building_typeid"] = typeId;
        postData["building_objid"] = objId;
        //1.使用金币回收黑曜碑2.其他都不传
        postData["use_gold"] = use_gold;
        // A scene_obj_type of 0 leaves the key out entirely, whereas use_gold is always posted,
        // even when it is 0.
        if (scene_obj_type != 0)
        {
            postData["scene_obj_type"] = scene_obj_type;
        }
        GKNet.Instance.Send<AllianceBuildingResponseVO>(
            NetAPI.GAME_SERVER,
            NetAPI.ALLIANCE_BUILDING_PLACE,
            postData,
            delegate(AllianceBuildingResponseVO receive) {
                // Territory is seeded first, then config and resources from the same reply, and
                // the callback runs only after all three.
                AllianceTerritoryProxy.Instance.SeedTerritoryInfo(receive, typeId);

                PlayerProxy.Instance.SeedConfig(receive.player_config);
                PlayerProxy.Instance.SeedResource(receive.player_resource);
                if (callback != null)
                {
                    callback();
                }
            }
        );
    }

    //激活建筑
    public void InvokeAllianceBuilding(int typeId, long objId, Action callback){
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["building_objid"] = objId;
        // Only building_objid is posted; typeId is used locally when the reply is seeded.
        GKNet.Instance.Send<AllianceBuildingDetailsResponeVO>(
            NetAPI.GAME_SERVER,
            NetAPI.ALLIANCE_BUILDING_INVOKE,
            postData,
            delegate(AllianceBuildingDetailsResponeVO receive) {
                AllianceBuildingResponseVO rec = new AllianceBuildingResponseVO();
                rec.buildings = new List<AllianceBuildingResultVO>();
                // The returned detail is modified in place: x and y become -1 and building_value
                // becomes 0. It is then wrapped as the only entry of a new
                // AllianceBuildingResponseVO, so it goes through the same SeedTerritoryInfo call
                // as a placement reply. For example, a detail at (120, 40) is seeded at (-1, -1).
                receive.detail.x = -1;
                receive.detail.y = -1;
                receive.detail.building_value = 0;
                rec.buildings.Add(receive.detail);
                AllianceTerritoryProxy.Instance.SeedTerritoryInfo(rec, typeId);
                if (callback != null)
                {
                    callback();
                }
            }
        );
    }

    /** 查询指定类型和等级的位置 */
    public void FindGPSList(int type, int level, int main_type, int min_distance, int obj_fte, Action<FindGPSListVO> callback, Action error)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();

        // With type 0, all five filter fields are left out and the request body is empty.
        if (type != 0)
        {
            postData.Add("obj_type", type );           //类型
            postData.Add("obj_level", level);          //等级
            postData.Add("obj_main_type", main_type);  //大类
            postData.Add("obj_min_distance", min_distance);
            postData.Add("obj_fte", obj_fte); // -1表示最佳位置
        }

        GKNet.Instance.Send1<FindGPSListVO>(
            NetAPI.GAME_SERVER,
            NetAPI.NOBLE_RUNE_FIND_ENTITY_CELL,
            postData,
            delegate (FindGPSListVO receive)
            {
                // 添加过去的
                if (receive.views != null)
                {
                    // Viewpoints from the reply are seeded first, then every worker of type MARCH
                    // in the city has its viewpoint seeded again. This only happens when views is
                    // non-null.
                    MapFogProxy.Instance.SeedViewPoints(receive.views, true);
                    List<Worker> oldArmys = CityProxy.Instance.City.workers.FindAll(w => w.type == WorkerType.MARCH);
                    foreach (var army in oldArmys)
                    {
                        MapFogProxy.Instance.SeedViewPoint(army); 
                    }
                }

                if (callback != null)
                {
                    callback(receive);
                }
            },
            error
        );
    }
}
