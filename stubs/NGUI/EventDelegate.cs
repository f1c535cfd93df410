// Stand-in for NGUI's EventDelegate: a target and a method name, called by reflection with the values of its parameters' fields.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters = new Parameter[0];

	// An argument bound in the inspector to a field of another object, read when the delegate runs; with no field, the object itself.
	public class Parameter
	{
		public Object obj;
		public string field;

		public Parameter(Object obj, string field)
		{
			this.obj = obj;
			this.field = field;
		}

		public object value
		{
			get { return this.field == null ? obj : obj.GetType().GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj); }
		}
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	// Calls the target's method of that name taking as many arguments as there are parameters, public or not, declared on its class or a base.
	public void Execute()
	{
		if (target == null || string.IsNullOrEmpty(methodName))
		{
			return;
		}
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (System.Type type = target.GetType(); type != null; type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(flags))
			{
				if (method.Name == methodName && method.GetParameters().Length == parameters.Length)
				{
					object[] args = new object[parameters.Length];
					for (int i = 0; i < args.Length; i++)
					{
						args[i] = parameters[i].value;
					}
					method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
		Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName + " with " + parameters.Length + " arguments");
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
		{
			return;
		}
		// A copy, so a callback that changes the list does not disturb this pass.
		foreach (EventDelegate del in list.ToArray())
		{
			if (del != null)
			{
				del.Execute();
			}
		}
	}
}
