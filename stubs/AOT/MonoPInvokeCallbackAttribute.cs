// Stand-in for AOT.MonoPInvokeCallbackAttribute (Unity's marker for methods that native code calls back): a marker only.
using System;

namespace AOT
{
	[AttributeUsage(AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute(Type type) { }
	}
}
