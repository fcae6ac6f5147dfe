// Stand-in for UnityEngine's inspector and script attributes: markers only, but for
// RequireComponent (AddComponent adds what it names).
using System;

namespace UnityEngine
{
	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	public class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	/// <summary>
	/// Range keeps no bounds, and Header and Tooltip keep no text, though Unity exposes these as
	/// fields.
	/// </summary>
	public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	public class SerializeReference : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class DisallowMultipleComponent : Attribute { }
	public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
