using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;

/// <summary>
/// The player's map bookmarks.
/// </summary>
public class BookmarkProxy : Proxy
{
	public new const string NAME = "BookmarkProxy";

	public List<BookMarkVO> BookMarkList = new List<BookMarkVO>();

	public BookmarkProxy() : base(NAME) {}

	public static BookmarkProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as BookmarkProxy; }
	}

	/// <summary>Copies the bookmark onto the held one with the same id, keeping its instance, or adds it.</summary>
	public void SeedBookmark(BookMarkVO bookmark)
	{
		if (bookmark == null)
			return;
		BookMarkVO held = BookMarkList.Find(b => b.id == bookmark.id);
		if (held == null)
		{
			BookMarkList.Add(bookmark);
			return;
		}
		held.kingdomId = bookmark.kingdomId;
		held.name = bookmark.name;
		held.type = bookmark.type;
		held.x = bookmark.x;
		held.y = bookmark.y;
	}
}
