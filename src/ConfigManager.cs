/*
 * Keeps the player's settings and plays the game's background music and sound effects. Awake
 * publishes the singleton, builds the save path, loads settings from a protobuf file or falls back
 * to the inspector defaults, and subscribes one handler per sound event name on Messenger. Setting
 * changes go through ChangeBGM, ChangeSE and ChangeNotification, and each one writes data back to
 * disk. Each sound handler adds a temporary UIPlaySound component whose volume comes from the
 * stored effect level, then removes it after a fixed delay.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Collections;

/// <summary>
/// Persisted settings record; the ProtoMember numbers are the field tags in the saved file, so
/// renumbering one makes existing saves load into the wrong field or drop it.
/// </summary>
[ProtoContract]  //プロトコンタクト 
[System.Serializable]    //シリアライズ　つまりファイル書き込める状態
public class Config                   
{
	[ProtoMember(1)]    //プロトメンバー
	public string playerName;

	/// <summary>
	/// Written straight to the background AudioSource's volume, so it is used on that source's 0 to
	/// 1 scale.
	/// </summary>
	[ProtoMember(2)]
	public float backgroundMusic = 0;

	/// <summary>
	/// Base level for every sound effect; some handlers multiply it by their own factor.
	/// </summary>
	[ProtoMember(3)]
	public float soundEffect = 0;

	[ProtoMember(4)]
	public bool notification;
}

public class ConfigManager : MonoBehaviour
{
	//ブレイヤーの設定の情報を保管するデータベース
    public Config data;				//現在のインゲームデータ
    /// <summary>
    /// Assigned by reference when no save file exists, so later edits to data also change this
    /// object.
    /// </summary>
    public Config defaultData;  	//デフォルトデータ
    private string path;
    /// <summary>
    /// Joined with Application.persistentDataPath in Awake; changing it points the game at a
    /// different file, and play starts from defaults.
    /// </summary>
    public string savePath = "6.xml";
    public AudioClip TreeBallsPopup;
    public AudioClip click;
    public AudioClip fire;
    public AudioClip punch;
    public AudioClip moneystorage;
    public AudioClip windup;
    public AudioClip lottery_tree_notification;
	public AudioClip invitation_notification;
	public AudioClip popup;
	public AudioClip MoneyBoxPopup;
	public AudioClip ClickMoneyBox;
	public AudioClip ActivityPopup;
	public AudioClip InvitationPopup;
	public AudioClip Fry;
	public AudioClip BuffBarPopup;
	public AudioClip TreeBallOpen;
	public AudioClip MachineCover;
	public AudioClip BallShake;
	public AudioClip BallTouchingGround;
	public AudioClip BallOpen;
	public AudioClip LevelUp;
	public AudioClip OtherLevelUp;
	public AudioClip Recover;
	public AudioClip ThiefAppear;
	public AudioClip HitThief;
	public AudioClip CoinSpread;
	public AudioClip ShowBall;
	public AudioClip BGM1;
	/// <summary>
	/// Lets Fire_Sound keep only one fire player at a time; Unity's overloaded equality reports it
	/// as null once DestroySound or Fire_Sound_Stop removes the component.
	/// </summary>
	private UIPlaySound current_fire;
    /// <summary>
    /// Set in Awake; any ConfigManager that wakes later replaces it.
    /// </summary>
    public static ConfigManager instance;
	public AudioSource BGMSource;
	/// <summary>
	/// Returns null until Awake has run, so callers in other Awake methods depend on script
	/// execution order.
	/// </summary>
	public static ConfigManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance= this;
		// path must be set before Load, which reads it.
		path = System.IO.Path.Combine(Application.persistentDataPath , savePath);
		// Load may call ChangeBGM, which needs BGMSource assigned and writes the file back.
		Load();
		// Handlers are matched by string, so the broadcaster's event name must match exactly.
		Messenger.AddListener("TreeBallsPopup_Sound", TreeBallsPopup_Sound);
		Messenger.AddListener("Punch_Sound", Punch_Sound);
		Messenger.AddListener("Moneystorage_Sound", Moneystorage_Sound);
		Messenger.AddListener("Windup_Sound", Windup_Sound);
		Messenger.AddListener("Lottery_Tree_Notification_Sound", Lottery_Tree_Notification_Sound);
		Messenger.AddListener ("MoneyBoxPopup_Sound", MoneyBoxPopup_Sound);
		Messenger.AddListener("ClickMoneyBox_Sound", ClickMoneyBox_Sound);
		Messenger.AddListener("ActivityPopup_Sound", ActivityPopup_Sound);
		Messenger.AddListener("Fry_Sound", Fry_Sound);
		Messenger.AddListener("Click_Sound", Click_Sound);
		Messenger.AddListener("Fire_Sound", Fire_Sound);
		Messenger.AddListener("Fire_Sound_Stop", Fire_Sound_Stop);
		Messenger.AddListener("BuffBarPopup_Sound", BuffBarPopup_Sound);
		Messenger.AddListener("TreeBallOpen_Sound", TreeBallOpen_Sound);
		Messenger.AddListener("BallShake_Sound", BallShake_Sound);
		Messenger.AddListener("BallTouchingGround_Sound", BallTouchingGround_Sound);
		Messenger.AddListener("BallOpen_Sound", BallOpen_Sound);
		Messenger.AddListener("LevelUp_Sound", LevelUp_Sound);
		Messenger.AddListener("OtherLevelUp_Sound", OtherLevelUp_Sound);
		Messenger.AddListener("Recover_Sound", Recover_Sound);
		Messenger.AddListener("ThiefAppear_Sound", ThiefAppear_Sound);
		Messenger.AddListener("HitThief_Sound", HitThief_Sound);
		Messenger.AddListener("ShowBall_Sound", ShowBall_Sound);
		Messenger.AddListener("InvitationPopup_Sound", InvitationPopup_Sound);
	}

	void Update()
	{
		// Restarts the music whenever it stops, so the BGM keeps playing even if the source is not
		// set to loop.
		if(!BGMSource.isPlaying)
			BGMSource.Play();
	}

	void Start()
	{
		// Enabled here, after Awake has already applied the loaded volume.
		BGMSource.enabled = true;
	}

    //ロードコードは内部に2種類の条件がある　１つのはデータの中にストレージがない時、初期データを入れる
    //ふたつは既にセーブデータを持つ場合は、そのデータを取る。
    void Load()
    {
		//セプーファイルがあるかどうか確認
        if (!ProtobufProxy.CheckFileExist(path))
        {
			//初期データを入れる
            data = defaultData;
        }
        else
        { 
			// ローテッドなコードでデータをロードする
            data = ProtobufProxy.Load<Config>(path);
			// Only a loaded file applies its music volume, and doing so saves the file again; with
			// defaults the AudioSource keeps its inspector volume.
			ChangeBGM( data.backgroundMusic );
			// Broadcast only when a save file was found.
			Messenger.Broadcast("FontChange");
        }
    }

    public void Save()
    {
        // Overwrites the whole file with data on each call, so every setter costs one disk write.
        ProtobufProxy.Save<Config>(path, data);
        Save save = new Save();
        save.config = data;     
    }

	public void ChangeBGM(float value)
	{
		// ChangeBGM(0.3f) stores 0.3, sets the source volume to 0.3 and saves.
		data.backgroundMusic = value;
		this.BGMSource.volume = data.backgroundMusic;
		this.Save();
	}

	public void ChangeSE(float value)
	{
		// Handlers read data.soundEffect only when a sound starts, so effects already playing keep
		// their old volume.
		data.soundEffect = value;
		this.Save();
	}

	public void ChangeNotification(GameObject go)
	{
		// The toggle reads go's active state, not data.notification; switching off also asks the
		// Android plugin to cancel notifications.
		if(go.activeSelf) {
			data.notification = false;
			go.SetActive( false );
			AndroidJavaObject jc = new AndroidJavaObject("com.plugin.pluginnotification.PluginNotification");
			jc.CallStatic("cancelNotification");
			jc.Dispose();
		}
		else {	
			data.notification = true;
			go.SetActive( true );
		}
		this.Save();
	}

	private void ChangePlayerName(string player)
	{
		// Not saved here; the name reaches disk only with the next Save call from another setter.
		data.playerName = player;
	}

	public float getBGMValue()
	{
		return data.backgroundMusic;
	}

	public float getSEValue()
	{
		return data.soundEffect;
	}

	public bool getNotification()
	{
		return data.notification;
	}

   
   
	private void MoneyBoxPopup_Sound()
	{
		// Same pattern as every handler below: each event gets its own fresh UIPlaySound, which
		// DestroySound removes after 1 second.
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = MoneyBoxPopup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void ClickMoneyBox_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = ClickMoneyBox;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void ActivityPopup_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = ActivityPopup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Fry_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = Fry;
		// Scaled to 80% of the effect level, so 0.5 gives 0.4.
		audioPlayer.volume = data.soundEffect * 0.8f;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Click_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = click;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Fire_Sound()
	{
		// Further Fire_Sound events are ignored until the current fire component is destroyed.
		if (current_fire == null)
		{
			UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound>();
			audioPlayer.audioClip = fire;
            // 0.55 of the effect level, so 0.5 gives 0.275.
            audioPlayer.volume = data.soundEffect * 0.55f;
			audioPlayer.Play();
			current_fire = audioPlayer;
			StartCoroutine(DestroySound(1f, audioPlayer));
		}
	}

	private void Fire_Sound_Stop()
	{
		if (current_fire != null)
		{
			// Volume is zeroed first because Destroy only takes effect at the end of the frame.
			current_fire.volume = 0f;
			Destroy(current_fire);
		}
	}

	private void BuffBarPopup_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = BuffBarPopup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void TreeBallOpen_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = TreeBallOpen;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void BallShake_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = BallShake;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void BallTouchingGround_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = BallTouchingGround;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void BallOpen_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = BallOpen;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void LevelUp_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = LevelUp;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void OtherLevelUp_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = OtherLevelUp;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Recover_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = Recover;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void ThiefAppear_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = ThiefAppear;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void HitThief_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = HitThief;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void TreeBallsPopup_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = TreeBallsPopup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Punch_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = punch;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Moneystorage_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = moneystorage;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void Windup_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = windup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		// Kept for 1.5 seconds instead of 1.
		StartCoroutine (DestroySound (1.5f, audioPlayer));
	}

	private void Lottery_Tree_Notification_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = lottery_tree_notification;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void InvitationPopup_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = InvitationPopup;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	private void ShowBall_Sound()
	{
		UIPlaySound audioPlayer = gameObject.AddComponent<UIPlaySound> ();
		audioPlayer.audioClip = ShowBall;
		audioPlayer.volume = data.soundEffect;
		audioPlayer.Play ();
		StartCoroutine (DestroySound (1f, audioPlayer));
	}

	IEnumerator DestroySound(float time , UIPlaySound sound)
	{
		yield return new WaitForSeconds (time);
		// Removes only the UIPlaySound component, not the GameObject that carries this manager.
		Destroy (sound);
	}
}
