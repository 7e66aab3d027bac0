using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using GARVETEC;
using UnityEngine;

/// <summary>
/// A new app run for the game's pieces: the shipped English strings parsed once, an adult player
/// online with no ads watched, and a run not yet continued.
/// </summary>
public abstract class GameTest : CaptureTest
{
	protected GameTest()
	{
		((IDictionary)typeof(Strings).GetField("m_dictionary", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Strings.Parse("Strings/en-us");
		GameStateManager.Instance.LocaleString = "en-us";
		WatchAdTracker.ReadFromHashTable(new Hashtable { { "WatchTimes", string.Empty } });
		GameplayManager.Instance.FinishGame();
		InternetReachabilityVerifier.Instance.status = InternetReachabilityVerifier.Status.NetVerified;
		PlayerPrefs.SetInt(AgeGateManager.USER_AGE_KEY, 30);
	}

	/// <summary>
	/// Sets each [SerializeField] of a component to a new child object, or that object's
	/// component of the field's type, as a scene holds them.
	/// </summary>
	protected static void BuildViews(Component owner)
	{
		foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			if (field.IsDefined(typeof(SerializeField)))
			{
				GameObject view = new GameObject(field.Name);
				view.transform.SetParent(owner.transform);
				field.SetValue(owner, field.FieldType == typeof(GameObject) ? (object)view : view.AddComponent(field.FieldType));
			}
		}
	}

	/// <summary>
	/// A list of a component's private locale pairs, each listing the locales and one value.
	/// </summary>
	protected static object LocalePairs(Type owner, string valueField, float value, params string[] locales)
	{
		Type pairType = owner.GetNestedType("LocalePercentPair", BindingFlags.NonPublic);
		object pair = Activator.CreateInstance(pairType);
		pairType.GetField("m_locales").SetValue(pair, new List<string>(locales));
		pairType.GetField(valueField).SetValue(pair, value);
		IList pairs = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(pairType));
		pairs.Add(pair);
		return pairs;
	}
}
