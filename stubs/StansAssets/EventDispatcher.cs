// Stand-in for UnionAssets.FLE's EventDispatcher: listeners by event name, called when the stand-in dispatches that event.
using System;
using System.Collections.Generic;

namespace UnionAssets.FLE
{
	public class EventDispatcher
	{
		private readonly Dictionary<string, List<Action>> listeners = new Dictionary<string, List<Action>>();

		public void addEventListener(string eventName, Action listener)
		{
			if (!listeners.ContainsKey(eventName))
			{
				listeners[eventName] = new List<Action>();
			}
			listeners[eventName].Add(listener);
		}

		internal void dispatch(string eventName)
		{
			if (listeners.ContainsKey(eventName))
			{
				foreach (Action listener in listeners[eventName].ToArray())
				{
					listener();
				}
			}
		}
	}
}
