/*
 * Provides lookup of NetProxy through the MVC facade and sends its alliance comment requests.
 * Listing and adding comments store the returned comment list in CityProxy, while voting stores
 * the single changed comment. Each request shows a net indicator keyed by its endpoint before
 * sending.
 */
using System;
using System.Collections.Generic;

using GKServer;
using GK.Net;
using SELSAVIO.MVC;
using GKView;
using UnityEngine;

public partial class NetProxy : Proxy
{
    /// <summary>
    /// Looks up the proxy by the name "NetProxy" on every access. The as-cast yields null if
    /// nothing is registered under that name or the registered object is of another type.
    /// </summary>
    public static NetProxy Instance { get{ return Facade.Instance.RetrieveProxy("NetProxy") as NetProxy; } }

    public override void OnRemove ()
    {

    }

	#region 联盟评论 Alliance Comment

	/** 获取联盟评论 Alliance Comment */
	public void OnGetAllianceCommentList(long allianceid, int Page = 0, NetIndicatorVO vo = null)
	{
		
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["allianceid"] = allianceid;//联盟ID
		postData["page"] = Page;
		
		NetIndicatorManager.Instance.ShowIndicator(NetAPI.ALLIANCE_COMMENT_LIST, vo);

		GKNet.Instance.Send<ApiAllianceCommentVo>(
			NetAPI.GAME_SERVER,
			NetAPI.ALLIANCE_COMMENT_LIST,
			postData,
			delegate(ApiAllianceCommentVo receive) {

				//保存数据
				CityProxy.Instance.SeedAllianceCommentList(receive);
			}
			);
		
		
	}
	
	/** 添加联盟评论 Alliance Comment */
	public void OnAddAllianceComment(long allianceid, string Content, Action callback = null, NetIndicatorVO vo = null)
	{
		
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["allianceid"] = allianceid;//联盟ID
		postData["content"] = Content;     //内容
		
		NetIndicatorManager.Instance.ShowIndicator(NetAPI.COMMENT_ADD, vo);

		GKNet.Instance.Send<ApiAllianceCommentVo>(
			NetAPI.GAME_SERVER,
			NetAPI.COMMENT_ADD,
			postData,
			delegate(ApiAllianceCommentVo receive) {

				//回调
				if(callback != null)
				{
					// callback runs before the reply is stored, so it still sees the comment list
					// as it was before the addition.
					callback();
				}

				//保存数据
				CityProxy.Instance.SeedAllianceCommentList(receive);
			}
		);
		
		
	}
	
	/** 喜欢or反对评论 Alliance Comment */
	public void OnChangeAllianceComment(long allianceid, int number,int Attr,int Page, NetIndicatorVO vo = null)
	{
		
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["allianceid"] = allianceid;  //联盟ID
		postData["number"] = number;          //评论ID
		postData["attr"] = Attr;              //1喜欢加1反对加2,取消 1,0
		// The page is sent along with the vote. The reply is a single AllianceCommentVO, which is
		// stored with SeedAllianceComment rather than the list method.
		postData["page"] = Page;
		
		NetIndicatorManager.Instance.ShowIndicator(NetAPI.COMMENT_EDIT, vo);

		GKNet.Instance.Send<AllianceCommentVO>(
			NetAPI.GAME_SERVER,
			NetAPI.COMMENT_EDIT,
			postData,
			delegate(AllianceCommentVO receive) {

				//保存数据
				CityProxy.Instance.SeedAllianceComment(receive);

			}
			);
		
		
	}
	#endregion
}
