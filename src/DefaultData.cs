//スクリプトを動かすときは、必ずこのスクリプトをインスペクターに写してください。
//変数に初期データを格納してる。
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the initial player, upgrade and news data that is set in the Inspector; the empty Start
/// and Update add nothing.
/// </summary>
public class DefaultData : MonoBehaviour {

    public Player playerDefaultData;
    public List<UpgradeItem> upgradeItemDefaultData;
    public NewsData newsDefaultData;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
