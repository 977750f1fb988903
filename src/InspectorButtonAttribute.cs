using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

[AttributeUsage (AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute {

	public static float kDefaultButtonWidth = 150;
	
	public readonly string MethodName;

	private float m_ButtonWidth = kDefaultButtonWidth;

	public InspectorButtonAttribute(string MethodName) {
		this.MethodName = MethodName;
	}

	public float ButtonWidth
	{
		get { return m_ButtonWidth; }
		set { m_ButtonWidth = value; }
	}
}
