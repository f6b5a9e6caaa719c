using System;

namespace SELSAVIO.MVC
{
	/// <summary>On a view: the mediator type that __RegisterMediator creates for it.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RegisterAttribute : Attribute
	{
		public Type MediatorType { get; private set; }

		public RegisterAttribute(Type mediatorType)
		{
			MediatorType = mediatorType;
		}
	}

	/// <summary>On a view: the content id a frame shows it under.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContentIDAttribute : Attribute
	{
		public string ContentID { get; private set; }

		public ContentIDAttribute(string contentId)
		{
			ContentID = contentId;
		}
	}
}
