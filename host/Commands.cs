// Turns one typed line into what Unity and NGUI would do (a button's method, a tap, a key, frames) and returns what it shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Commands
{
	public const string Help = "commands: call Type.Method | press Name | key escape | tap | wait SECONDS | show | quit";

	// Runs one command; the game's prints during it (Engine.Log) come back in the text, one per line.
	// `quit` sets Engine.QuitRequested, as Application.Quit does.
	public static string Run(string line)
	{
		StringBuilder output = new StringBuilder();
		Action<string> log = Engine.Log;
		Engine.Log = text => output.AppendLine(text);
		try
		{
			string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts.Length > 0 ? parts[0] : "")
			{
				case "": break;
				case "call": Call(arg, output); break;
				case "press": Press(arg, output); break;
				case "key":
					if (arg != "escape") { output.AppendLine("error: only `key escape` is known"); break; }
					Input.SetKeyDown(KeyCode.Escape);
					Engine.Step();
					break;
				case "tap": Tap(); break;
				case "wait":
					float seconds;
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
						output.AppendLine("error: wait needs seconds, e.g. wait 2.5");
					else Engine.Run(seconds);
					break;
				case "show": Show(output); break;
				case "quit": Engine.QuitRequested = true; break;
				default: output.AppendLine("error: unknown command `" + parts[0] + "`; " + Help); break;
			}
		}
		finally
		{
			Engine.Log = log;
		}
		return output.ToString();
	}

	// A button wired to a method: the public no-argument method on the first live, active behaviour of that type.
	static void Call(string arg, StringBuilder output)
	{
		int dot = arg.LastIndexOf('.');
		Type type = dot > 0 ? typeof(GameManager).Assembly.GetType(arg.Substring(0, dot)) : null;
		if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type))
		{
			output.AppendLine("error: no behaviour type `" + (dot > 0 ? arg.Substring(0, dot) : arg) + "`");
			return;
		}
		MethodInfo method = type.GetMethod(arg.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, null, Type.EmptyTypes, null);
		if (method == null)
		{
			output.AppendLine("error: " + type.Name + " has no public method " + arg.Substring(dot + 1) + "()");
			return;
		}
		Component target = method.IsStatic ? null : Find(type);
		if (!method.IsStatic && target == null)
		{
			output.AppendLine("error: no active " + type.Name + " in " + Engine.SceneName);
			return;
		}
		try
		{
			object result = method.Invoke(target, null);
			if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
			else if (method.ReturnType != typeof(void)) output.AppendLine(type.Name + "." + method.Name + " -> " + result);
		}
		catch (TargetInvocationException e)
		{
			output.AppendLine("error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
		Engine.Step();
	}

	// A tap on an object, as NGUI sends it.
	static void Press(string name, StringBuilder output)
	{
		GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		if (go == null)
		{
			output.AppendLine("error: no active object named `" + name + "`");
			return;
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	// A tap on the screen: the mouse button for the next frame, and OnClick to the scene's manager.
	static void Tap()
	{
		Input.SetMouseButtonDown(0);
		Component manager = Find(typeof(MainMenuManager)) ?? Find(typeof(GameManager));
		if (manager != null) manager.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	// The screen: the scene, then every active label with text.
	static void Show(StringBuilder output)
	{
		output.AppendLine(Engine.SceneName);
		foreach (GameObject root in Roots())
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text))
					output.AppendLine(Name(label.transform) + ": " + label.text.Replace("\n", " / "));
	}

	// A label with a plain name is named with its parents up to a telling one: Viral1/Accept/Label.
	static string Name(Transform t)
	{
		string name = t.name;
		while (Array.IndexOf(Plain, t.name) >= 0 && t.parent != null)
		{
			t = t.parent;
			name = t.name + "/" + name;
		}
		return name;
	}

	static readonly string[] Plain = { "Label", "text", "Accept", "Cancel", "Button", "CloseButton", "Money", "Texture" };

	// The first active, enabled behaviour of that type, in the order of the scene's hierarchy.
	public static Component Find(Type type)
	{
		foreach (GameObject root in Roots())
			foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
				if (type.IsInstanceOfType(b) && b.enabled) return b;
		return null;
	}

	static List<GameObject> Roots()
	{
		return Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList();
	}
}
