// Stand-in for NGUI's EventDelegate (NGUI not available here): a callback, or a method named on a target and called by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    public string parameter;
    [NonSerialized] Callback m_Callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { m_Callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (m_Callback != null)
        {
            m_Callback();
            return;
        }
        if (target == null) return;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        ParameterInfo[] p = m.GetParameters();
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { Convert.ChangeType(parameter, p[0].ParameterType) }, null);
    }

    /// <summary>
    /// Runs each entry in order; NGUI's version also accepts a null list, skips null entries and
    /// drops one-shot delegates.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++) list[i].Execute();
    }
}
