// Stand-in only (not a Unity API): marks a plug-in component (NGUI widgets) that GetComponent adds when an object has none, as the scenes' objects had them.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public sealed class AddOnDemandAttribute : Attribute { }
}
