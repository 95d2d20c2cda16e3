using UnityEngine;
using System.Collections.Generic;

public class GameNotificationProcessor {	
	public static GameNotificationProcessor Instance {
		get {
			if (myInstance == null)
			{
				myInstance = new GameNotificationProcessor();
			}
			
			return myInstance;
		}
	}

	private static GameNotificationProcessor myInstance = null;

	public delegate void GameNotificationListener(GameNotification wasFired);

	protected Dictionary<GameNotification.GameNotificationType, List<GameNotificationListener>> listeners =
		new Dictionary<GameNotification.GameNotificationType, List<GameNotificationListener>>();

	//requests the notification manager to add a gameNotification
	public void PostNotification(GameNotification toAdd, object source)
	{
		toAdd.Source = source;

		if (GameModel.Instance.ProcessNotification(toAdd))
		{
			NotifyEventListeners(toAdd);
		}
	}

	//Called by objects that want to listen to gameEvents
	public void AddEventListener(GameNotification.GameNotificationType type, GameNotificationListener eventListenerDelegate)
	{
		//See if any events of the requested type already exist
		if (listeners.ContainsKey(type))
		{
			List<GameNotificationListener> tmpListenerList = listeners[type];

			//Check to make sure this exact event listener isn't already subscribed
			foreach (GameNotificationListener curListener in tmpListenerList)
			{
				if (curListener == eventListenerDelegate)
				{
					Debug.Log("GameNotificationProcessor.AddEventListener() - EventListener For Event: " + type + " Already Added For Delegate: " + eventListenerDelegate);
					return;
				}
			}
			//still here...just add this event listener to the list of delegates
			tmpListenerList.Add(eventListenerDelegate);
		}
		//it doesn't exist...create a new list
		else
		{
			List<GameNotificationListener> tmpListenerList = new List<GameNotificationListener>();
			tmpListenerList.Add(eventListenerDelegate);
			listeners.Add(type, tmpListenerList);

		}
	}
	
	public void RemoveEventListener (GameNotification.GameNotificationType type, GameNotificationListener eventListenerDelegate)
	{
		//See if any events of the requested type already exist
		if (listeners.ContainsKey(type))
		{
			List<GameNotificationListener> tmpListenerList = listeners[type];
			tmpListenerList.Remove(eventListenerDelegate);
		}
	}
	
	public void RemoveAllEventListeners ()
	{
		listeners.Clear();
	}
		
	//takes an message and fires it off immediately (rather than enqueueing it)
	//(primarily used for UI messages)
	public void ProcessPriorityEvent(GameNotification toProcess)
	{
		NotifyEventListeners(toProcess);
	}

	//sends the notification to each registered listener for a particular event type
	protected void NotifyEventListeners(GameNotification toFire)
	{
		if (listeners.ContainsKey(toFire.ID))
		{
			List<GameNotificationListener> localEventListenerList = new List<GameNotificationListener>();
			
			localEventListenerList.AddRange(listeners[toFire.ID]);

			foreach (GameNotificationListener curListener in localEventListenerList)
			{
				curListener(toFire);
			}
		}
	}
}
