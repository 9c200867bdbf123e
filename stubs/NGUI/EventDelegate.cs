// Stand-in for NGUI's EventDelegate: a target component and the name of a method without arguments.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	/// <summary>
	/// Calls the target's method of that name, at any access level, declared on its class or a base class.
	/// </summary>
	public void Execute()
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(methodName, flags, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(target, null);
				return;
			}
		}
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate del in list.ToArray())
		{
			del.Execute();
		}
	}
}
