/*
 * Declares the event contract. Handlers either take no arguments (EventHandlerFunction) or receive
 * a CEvent (DataEventHandlerFunction). They can be added or removed under a string name or an
 * integer ID. Events can be fired with or without a data object, and every operation is overloaded
 * for both key kinds.
 */
using System;


public delegate void EventHandlerFunction();

public delegate void DataEventHandlerFunction(CEvent e);

public interface IDispatcher
{
	void addEventListener(String eventName, EventHandlerFunction handler);
	void addEventListener(int eventID, EventHandlerFunction handler);

	void addEventListener(String eventName, DataEventHandlerFunction handler);
	void addEventListener(int eventID, DataEventHandlerFunction handler);

	void removeEventListener(String eventName, EventHandlerFunction handler);
	void removeEventListener(int eventID, EventHandlerFunction handler);

	void removeEventListener(String eventName, DataEventHandlerFunction handler);
	void removeEventListener(int eventID, DataEventHandlerFunction handler);

	void dispatchEvent(int eventID);
	void dispatchEvent(int eventID, Object data);
	void dispatchEvent(String eventName);
	void dispatchEvent(String eventName, Object data);

	/// <summary>
	/// Has the same four overloads as dispatchEvent; the interface alone does not say how the two
	/// families differ.
	/// </summary>
	void dispatch(int eventID);
	void dispatch(int eventID, Object data);
	void dispatch(String eventName);
	void dispatch(String eventName, Object data);

	void clearEvents();

}
