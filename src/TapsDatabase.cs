/*
 * Holds two level tables filled in the inspector and exposes the last instance to wake as a
 * singleton. Each lookup scans its list in order and returns the first entry whose level matches,
 * or null when none does.
 */
using System.Collections.Generic;
using UnityEngine;

public class TapsDatabase : MonoBehaviour
{
	public List<TapsLevel> data;
	public List<TapsNumLevel> tapsData;
	static TapsDatabase instance;
	public static TapsDatabase GetInstance()
	{
		return instance;
	}
	void Awake()
	{
		instance = this;
	}

	public TapsNumLevel FindTapsNumLevelByLevel(int Level)
	{
		foreach (TapsNumLevel lvtap in tapsData)
		{
			if (lvtap.level == Level)
			{
				return lvtap;
			}
		}
		return null;
	}
	public TapsLevel FindTapsLevelByLevel(int Level)
	{
		foreach (TapsLevel lv in data)
		{
			if (lv.level == Level)
			{
				return lv;
			}
		}
		return null;
	}
}
