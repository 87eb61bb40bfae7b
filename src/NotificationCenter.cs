using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Observers register for a notification name; a post sends that name as a message, with the
/// Notification as its argument, to every observer that is still alive.
/// </summary>
public class NotificationCenter
{
	static NotificationCenter defaultCenter;
	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter == null)
				defaultCenter = new NotificationCenter ();
			return defaultCenter;
		}
	}

	Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>> ();

	public void AddObserver(Component observer, string name)
	{
		List<Component> list;
		if (!observers.TryGetValue (name, out list))
		{
			list = new List<Component> ();
			observers [name] = list;
		}
		if (!list.Contains (observer))
			list.Add (observer);
	}

	public void PostNotification(Component sender, string name)
	{
		PostNotification (sender, name, null);
	}

	public void PostNotification(Component sender, string name, Hashtable data)
	{
		List<Component> list;
		if (!observers.TryGetValue (name, out list))
			return;
		// Destroyed observers are dropped; the copy lets a handler add or remove observers.
		list.RemoveAll (o => o == null);
		Notification note = new Notification (sender, data);
		foreach (Component observer in list.ToArray ())
		{
			if (observer != null)
				observer.SendMessage (name, note, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class Notification
	{
		public Component sender;
		public Hashtable data;

		public Notification(Component aSender, Hashtable aData)
		{
			sender = aSender;
			data = aData;
		}
	}
}
