/*
 * Sends bookmark requests (save, update, list, delete) and the king flag choice. Bookmark replies
 * are stored in BookmarkProxy. Update and delete then send "updatebookmarklist"; save and list do
 * not.
 */
using System.Collections.Generic;
using GK.Net;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKServer;
using GKView;
using GKClient;

public partial class NetProxy : Proxy
{
	public void SaveBookMarkInfo(BookMarkVO vo)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		// A new bookmark is sent with world_id and no id, whereas an update sends id and no
		// world_id.
		postData["world_id"] = vo.kingdomId;
		postData["x"] = vo.x;
		postData["y"] = vo.y;
		postData["name"] = vo.name;
		postData["type"] = (int)vo.type;
		GKNet.Instance.Send<ReceiveBookmarkVO>(
			NetAPI.GAME_SERVER,
			NetAPI.SAVE_BOOKMARK,
			postData,
			delegate(ReceiveBookmarkVO receive) {
				BookmarkProxy.Instance.SeedBookmark(receive.bookmark_info);
			}
		);
	}

	public void UpdateBookMarkInfo(BookMarkVO vo)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		postData["id"] = vo.id;
		postData["x"] = vo.x;
		postData["y"] = vo.y;
		postData["name"] = vo.name;
		postData["type"] = (int)vo.type;
		GKNet.Instance.Send<ReceiveBookmarkVO>(
			NetAPI.GAME_SERVER,
			NetAPI.UPDATE_BOOKMARK,
			postData,
			delegate(ReceiveBookmarkVO receive) {
				BookmarkProxy.Instance.SeedBookmark(receive.bookmark_info);
				this.SendNotification(new DefaultNotication("updatebookmarklist"));
			}
		);
	}

	public void GetBookMarkInfoList()
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();

		GKNet.Instance.Send<ReceiveBookmarkListVO>(
			NetAPI.GAME_SERVER,
			NetAPI.BOOKMARK,
			postData,
			delegate(ReceiveBookmarkListVO receive) {
				// bookmark_list is iterated without a null check, so the reply must carry a list,
				// even if it is empty.
				foreach(var bookmark in receive.bookmark_list){
					BookmarkProxy.Instance.SeedBookmark(bookmark);
				}
			}
		);
	}

	public void DeleteBookMarkInfo(List<BookMarkVO> list)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		List<long> idList = new List<long>();
		
		// Only ids are sent to the server; for example, three bookmarks with ids 4, 9 and 12 post
		// id = [4, 9, 12].
		for(int i = 0; i < list.Count; i++){
			idList.Add(list[i].id);
		}
		postData["id"] = idList;
		GKNet.Instance.Send<ServerResponseVO>(
			NetAPI.GAME_SERVER,
			NetAPI.DELETE_BOOKMARK,
			postData,
			delegate(ServerResponseVO receive) {
				for(int i = 0; i < list.Count; i++){
					// The BookMarkVO objects the caller passed are removed with List.Remove, which
					// matches by Equals, so they must match entries held in BookMarkList. The list
					// is read when the reply arrives, not when the request is sent.
					BookmarkProxy.Instance.BookMarkList.Remove(list[i]);
				}
				this.SendNotification(new DefaultNotication("updatebookmarklist"));
			}
		);
	}

	/** 选择王者旗帜 */
	public void ChooseKingFlag(int flag) {

		Dictionary<string, object> postData = new Dictionary<string, object>();

		//王者图腾参数
		postData ["flag"] = flag;
		
		GKNet.Instance.Send<ServerResponseVO>(
			NetAPI.GAME_SERVER,
			NetAPI.KING_FLAG,
			postData,
			delegate(ServerResponseVO receive) {

				ToasterProxy.Instance.ShowToaster(I18n.T("toaster.selectkingflag.success"), "common_tanhao");
			}
		);
	}
}
