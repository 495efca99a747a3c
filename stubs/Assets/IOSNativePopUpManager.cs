// Stands in for the iOS Native plug-in's pop-up: the message is printed.
using UnityEngine;

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Engine.Log(title + ": " + message);
	}
}
