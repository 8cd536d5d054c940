/*
 * Runs the loading screen. Awake cancels Android notifications and activates Google Play Games.
 * Start keeps this object across scene loads, begins sign-in and loads levelToLoad asynchronously
 * with activation held back. Update moves a displayed percentage up by one per frame toward the
 * real progress and then to 100; only at 100 does it let the scene activate, and it destroys this
 * object half a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class LoadingComponent : MonoBehaviour
{
    public string levelToLoad;    //Mainシーン
    public GameObject background;
    int loadProgress;
    AsyncOperation op;

    int displayProgress;    //表示進行度
    float displayfillAmountProgress;    //円形バー進行度

    void Awake()
    {
        Input.multiTouchEnabled = false;
        AndroidJavaObject jc = new AndroidJavaObject("com.plugin.pluginnotification.PluginNotification");
        jc.CallStatic("cancelNotification");

		GooglePlayGames.PlayGamesPlatform.Activate();
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);

        background.SetActive(true);

		Action<bool> onSignIn = delegate (bool success)
		{
			if(success)
			{
				// サインインは成功した
			}
			else
			{
				// サインインに失敗した
			}
		};

		UnityEngine.Social.localUser.Authenticate(onSignIn);

		StartCoroutine(LoadCoroutine(levelToLoad));
    }

    void Update()
    {
        if (op == null)
            return;
        // Unity's async progress stops at 0.9 while activation is withheld, so this branch tracks
        // real progress only up to 90; progress 0.45 lets displayProgress climb to 45 one frame at
        // a time.
        if (op.progress < 0.9f && displayProgress < 90)		//最初は90％に進行する
        {
            if (op.progress != 0)  //最初要請時の0では表示できないので
            {
                loadProgress = (int)(op.progress * 100);   //進行度数値 最初は90
            }
            else                //最初の0を見えるために
            {
                // A raw progress of 0 is shown as 1 so the bar visibly starts.
                loadProgress = 1;
            }

            if (displayProgress < loadProgress)      //90％に到達するとき（94未満）はこのループに2度と入らないので、表示値が90に停止する
            {
                displayProgress++;
                displayfillAmountProgress += 0.01f;
            }
        }
        else if (displayProgress < 100)      //displayProgress。値が90になったら、displayProgressが最終値９0未満のこの条件で、すすようになって行く
        {
            loadProgress = 100;
            if (displayProgress < loadProgress)
            {
                displayProgress++;
                displayfillAmountProgress += 0.01f;
            }
        }
        else if (displayProgress >= 100)        //99のとき、このループを入り、リロードさせ、ローディング画面が終わる
        {
            // Once displayProgress reaches 100, this branch runs every frame until the object is
            // destroyed.
            op.allowSceneActivation = true;
            StartCoroutine(OnLoadFinished());
        }
    }

    IEnumerator LoadCoroutine(string level)         //リロードコルーチンおメソッド
    {
        op = Application.LoadLevelAsync(level);     //次のシーンをロードし始まる
        if (op != null)
            op.allowSceneActivation = false;            //ロードが終わでも勝手ながらシーンをスイッチしない
        yield return op;
    }
    IEnumerator OnLoadFinished()
    {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject);
    }
}
