using System;
using System.Collections.Generic;
using System.Linq;
using SELSAVIO.MVC;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// What the test classes share: a clean engine and facade, a notification recorder, objects, touches and frames.
	static class TestKit
	{
		// Records every notification of the given names.
		public class Catch : Mediator
		{
			readonly string[] names;
			public readonly List<INotification> got = new List<INotification>();
			public Catch(params string[] names) : base("Catch" + string.Join(",", names)) { this.names = names; }
			public override IDictionary<string, Action<INotification>> ListNotificationInterests()
			{
				Dictionary<string, Action<INotification>> d = new Dictionary<string, Action<INotification>>();
				foreach (string n in names)
					d[n] = got.Add;
				return d;
			}
			public IEnumerable<T> Of<T>() { return got.OfType<T>(); }
			// The alerts opened through GKAlert (alert_dialog / alert_content).
			public List<AlertInfo> Alerts()
			{
				return got.OfType<ShowFrameNotication>().Select(s => {
					Assert.Equal("alert_dialog", s.id);
					Assert.Equal("alert_content", s.contentId);
					return (AlertInfo)s.data;
				}).ToList();
			}
			// The alerts sent to the loading screen.
			public List<AlertInfo> Loading()
			{
				return got.OfType<NetErrorNotication>().Where(n => n.alertInfo != null).Select(n => n.alertInfo).ToList();
			}
		}

		public static Catch Listen(params string[] names)
		{
			Catch c = new Catch(names);
			Facade.Instance.RegisterMediator(c);
			return c;
		}

		// No objects, no proxies, commands or mediators.
		public static void Clean()
		{
			EngineHost.Reset();
			Facade.Instance.RemoveAllProxy();
			Facade.Instance.RemoveAllCommand();
			Facade.Instance.RemoveAllMediator();
		}

		// Registers the proxies; returns the first.
		public static T Reg<T>(T proxy, params Proxy[] more) where T : Proxy
		{
			foreach (Proxy p in more.Prepend(proxy))
				Facade.Instance.RegisterProxy(p);
			return proxy;
		}

		public static void Run(float seconds) { EngineHost.RunUntil(() => false, seconds); }

		public static GameObject Obj(string name, params Type[] comps)
		{
			GameObject go = new GameObject(name);
			foreach (Type t in comps) go.AddComponent(t);
			return go;
		}

		// A child of parent carrying the components.
		public static GameObject Kid(GameObject parent, string name, params Type[] comps)
		{
			GameObject go = Obj(name, comps);
			go.transform.parent = parent.transform;
			return go;
		}

		// An inactive object carrying T, for the test to fill before waking it.
		public static T Asleep<T>() where T : Component
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.SetActive(false);
			return go.AddComponent<T>();
		}

		// A sky (asleep) with its weather particles and lightning groups.
		public static SkyLayer NewSky()
		{
			SkyLayer sky = Asleep<SkyLayer>();
			sky.snow = Kid(sky.gameObject, "snow", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			sky.rain = Kid(sky.gameObject, "rain", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			sky.tree = Kid(sky.gameObject, "tree", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			sky.electricityBoltGroup = Kid(sky.gameObject, "bolts");
			sky.electricityMeshGroup = Kid(sky.gameObject, "meshes");
			return sky;
		}

		public static void Touches(params Vector2[] at)
		{
			EngineHost.SetTouches(at.Select(p => new Touch { position = p }).ToArray());
			EngineHost.SetMouse(at.Length > 0 ? (Vector3)at[0] : Vector3.zero);
			EngineHost.Frame();
		}
	}
}
