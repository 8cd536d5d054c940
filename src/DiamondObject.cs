/*
 * Moves a thrown diamond to the wallet. Start parks it far away at (1000,1000,1000), and
 * MoveToWallet aims its TweenPosition at the target's local position. Touching a collider tagged
 * DiamonWalletTarget fires onCashChange and destroys the object 0.3 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiamondObject : MonoBehaviour {

    public GameObject DiamondTargetPosition;  //投げたダイアの目標位置
    public UILabel curDiamond;  
    public delegate void OnCashChange();   //お金をゲットする音 表示
    public OnCashChange onCashChange;

    public float moveSpeed = 1.0f;
    // Use this for initialization
    void Start () {
        //投げたダイアをプレーヤーの手に持つダイアと入れ替わる
        this.transform.position = new Vector3(1000, 1000, 1000);
    }
	
    public void MoveToWallet()
    {
        GetComponent<TweenPosition>().to = DiamondTargetPosition.transform.localPosition;
    }
    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "DiamonWalletTarget")
        {
            // Needs a subscriber before contact, because invoking a null delegate throws.
            onCashChange();
            StartCoroutine(Destroy());
        }
    }

    //ダイアが目的地（手持ちダイア）にきましたら、消えるコ―ド
    IEnumerator Destroy()
    {
        yield return new WaitForSeconds(0.3f);
        Destroy(this.gameObject);
    }
}
