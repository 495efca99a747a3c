// Stands in for the iOS Native plug-in's Game Center (GameCenterManager, EventDispatcher, CEvent): local sign-in, achievements and scores kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public int id { get; private set; }
	public string name { get; private set; }
	public object data { get; private set; }
	public IDispatcher dispatcher { get; private set; }

	public CEvent(int id, string name, object data, IDispatcher dispatcher)
	{
		this.id = id;
		this.name = name;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

public class EventDispatcher : IDispatcher
{
	// listeners by event name (string) or id (int)
	Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();

	void Add(object evt, Delegate handler)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(evt, out list)) listeners[evt] = list = new List<Delegate>();
		list.Add(handler);
	}

	void Remove(object evt, Delegate handler)
	{
		List<Delegate> list;
		if (listeners.TryGetValue(evt, out list)) list.Remove(handler);
	}

	void Dispatch(object evt, CEvent e)
	{
		List<Delegate> list;
		if (!listeners.TryGetValue(evt, out list)) return;
		foreach (Delegate d in list.ToArray())
		{
			if (d is EventHandlerFunction) ((EventHandlerFunction)d)();
			else ((DataEventHandlerFunction)d)(e);
		}
	}

	public void addEventListener(string eventName, EventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, EventHandlerFunction handler) { Add(eventID, handler); }
	public void addEventListener(string eventName, DataEventHandlerFunction handler) { Add(eventName, handler); }
	public void addEventListener(int eventID, DataEventHandlerFunction handler) { Add(eventID, handler); }

	public void removeEventListener(string eventName, EventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, EventHandlerFunction handler) { Remove(eventID, handler); }
	public void removeEventListener(string eventName, DataEventHandlerFunction handler) { Remove(eventName, handler); }
	public void removeEventListener(int eventID, DataEventHandlerFunction handler) { Remove(eventID, handler); }

	public void dispatchEvent(int eventID) { dispatch(eventID, null); }
	public void dispatchEvent(int eventID, object data) { dispatch(eventID, data); }
	public void dispatchEvent(string eventName) { dispatch(eventName, null); }
	public void dispatchEvent(string eventName, object data) { dispatch(eventName, data); }

	public void dispatch(int eventID) { dispatch(eventID, null); }
	public void dispatch(int eventID, object data) { Dispatch(eventID, new CEvent(eventID, eventID.ToString(), data, this)); }
	public void dispatch(string eventName) { dispatch(eventName, null); }
	public void dispatch(string eventName, object data) { Dispatch(eventName, new CEvent(0, eventName, data, this)); }

	public void clearEvents() { listeners.Clear(); }
}

public static class GameCenterManager
{
	public static EventDispatcher dispatcher = new EventDispatcher();
	public static Dictionary<string, float> achievements = new Dictionary<string, float>();
	public static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static void init()
	{
		// Sign-in always succeeds here, and the authenticated event fires before init returns,
		// with no player, device or network involved as on iOS.
		Engine.Log("Game Center: signed in");
		dispatcher.dispatch("game_center_player_authenticated");
	}

	public static void registerAchievement(string id)
	{
		if (!achievements.ContainsKey(id)) achievements[id] = 0f;
	}

	public static void submitAchievement(float percent, string id)
	{
		achievements[id] = percent;
		Engine.Log("Game Center: achievement " + id + " " + percent + "%");
	}

	public static void reportScore(long score, string id)
	{
		scores[id] = score;
		Engine.Log("Game Center: score " + score + " on " + id);
	}

	public static void showLeaderBoards()
	{
		// Only prints the stored scores, instead of opening the Game Center leaderboard view.
		Engine.Log("Game Center: leaderboards");
		foreach (KeyValuePair<string, long> s in scores) Engine.Log("  " + s.Key + ": " + s.Value);
	}

	public static void showAchievements()
	{
		// Only prints the stored percentages, instead of opening the Game Center achievements
		// view.
		Engine.Log("Game Center: achievements");
		foreach (KeyValuePair<string, float> a in achievements) Engine.Log("  " + a.Key + ": " + a.Value + "%");
	}
}
