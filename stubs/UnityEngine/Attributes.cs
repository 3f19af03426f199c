// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
// The attributes are plain markers for the editor; only the engine side reads RequireComponent and
// SerializeField, when it adds a component.
using System;

namespace UnityEngine
{
	public class SerializeField : Attribute { }

	public class TextArea : Attribute
	{
		public TextArea(int minLines, int maxLines) { }
	}

	public class Space : Attribute { }

	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent(Type type) { this.type = type; }
	}

	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.Serialization
{
	public class FormerlySerializedAs : Attribute
	{
		public FormerlySerializedAs(string oldName) { }
	}
}
