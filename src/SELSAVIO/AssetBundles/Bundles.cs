using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SELSAVIO.AssetBundles
{
	/// <summary>Loads game assets by name; the asset (or null if missing) goes to the callback.</summary>
	public class Bundles
	{
		private static Bundles _instance;
		public static Bundles Instance {
			get { return _instance ?? (_instance = new Bundles()); }
		}

		public void LoadAsset(Object owner, string assetName, Type type, Action<Object> callback)
		{
			Object asset = Resources.Load(assetName, type);
			if (callback != null) callback(asset);
		}
	}
}
