/*
 * Subscribes to BestHTTP's heartbeat while registered and uses it to run the game's periodic
 * checks no more than about once per second.
 */
using UnityEngine;
using System;
using SELSAVIO.MVC;
using BestHTTP;
using BestHTTP.Extensions;

public class HeartBeatProxy : Proxy, IHeartbeat
{

	public new const string NAME = "HeartBeatProxy";

	private float _lastHeartBeat;

	public HeartBeatProxy() : base(NAME){}

	public override void OnRegister()
	{
		HTTPManager.Heartbeats.Subscribe(this);
	}
	
	public override void OnRemove()
	{
		HTTPManager.Heartbeats.Unsubscribe(this);
	}
	
	public static HeartBeatProxy Instance{
		get{
			return Facade.Instance.RetrieveProxy(NAME) as HeartBeatProxy;
		}
	}
	
	public void OnHeartbeatUpdate(TimeSpan diff)
	{
		float now = Time.time;
		// Throttles by Time.time: with the last run at 10.0, a beat at 10.5 is skipped, and one at
		// 11.2 runs and becomes the new mark; Abs also lets a backward jump of over a second
		// trigger a run.
		if(Mathf.Abs(now - _lastHeartBeat) > 1f)
		{
			CityProxy.Instance.CheckResources();
			MapProxy.Instance.UpdateMarchLines();
			CityProxy.Instance.CheckWorkers();
            BuffProxy.Instance.CheckWorkers();
			MonsterProxy.Instance.CheckMonsterProgress();
			CityProxy.Instance.CheckDefense();
			SocketProxy.Instance.CheckNetSignal();
			RankProxy.Instance.HandleCountDown();
			MapFogProxy.Instance.UpdatePoint();
			MapFogProxy.Instance.UpdateExplorePoint();
			ActivityLoginProxy.Instance.CheckResetTime();
		
			_lastHeartBeat = now;
		}
	}
}
