using System;
using UnityEngine;

#if UNITY_EDITOR
using System.Reflection;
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

#if UNITY_EDITOR
/// <summary>
/// Draws a field marked [InspectorButton] as a button ButtonWidth wide, centred in the field's
/// line; a click calls the method named MethodName on the inspected object.
/// </summary>
[CustomPropertyDrawer(typeof(InspectorButtonAttribute))]
public class InspectorButtonPropertyDrawer : PropertyDrawer {

	public override void OnGUI(Rect position, SerializedProperty prop, GUIContent label) {
		InspectorButtonAttribute inspectorButtonAttribute = (InspectorButtonAttribute)attribute;
		Rect buttonRect = new Rect(position.x + (position.width - inspectorButtonAttribute.ButtonWidth) * 0.5f, position.y, inspectorButtonAttribute.ButtonWidth, position.height);
		if (GUI.Button(buttonRect, label.text)) {
			object target = prop.serializedObject.targetObject;
			MethodInfo method = target.GetType().GetMethod(inspectorButtonAttribute.MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(target, null);
			} else {
				Debug.LogWarning(string.Format("InspectorButton: no method {0} on {1}", inspectorButtonAttribute.MethodName, target.GetType()));
			}
		}
	}
}
#endif
