using System;
using UnityEngine;

namespace SELSAVIO.MVC
{
	/// <summary>
	/// Registers new M(view) for the sibling view whose class carries [Register(typeof(M))] when it wakes,
	/// and removes that mediator when the object is destroyed.
	/// </summary>
	public class __RegisterMediator : MonoBehaviour
	{
		private Mediator mediator;

		void Awake()
		{
			Register();
		}

		// When the view was added after this component (AddComponent at run time), it is found here.
		void Start()
		{
			if (mediator == null) Register();
		}

		private void Register()
		{
			foreach (MonoBehaviour view in GetComponents<MonoBehaviour>())
			{
				RegisterAttribute attr = (RegisterAttribute)Attribute.GetCustomAttribute(view.GetType(), typeof(RegisterAttribute));
				if (attr == null) continue;
				mediator = (Mediator)Activator.CreateInstance(attr.MediatorType, view);
				Facade.Instance.RegisterMediator(mediator);
				return;
			}
		}

		void OnDestroy()
		{
			if (mediator != null && Facade.Instance.RetrieveMediator(mediator.MediatorName) == mediator)
				Facade.Instance.RemoveMediator(mediator.MediatorName);
			mediator = null;
		}
	}
}
