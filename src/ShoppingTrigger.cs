/*
 * Turns a trigger area into a shop. When the player's solid collider enters, the buy button
 * appears and this trigger is registered in SystemManager as the current shop; leaving hides the
 * button and clears the registration. ShoppingCanvasShow sends the shop's item list to the
 * shopping menu.
 */
using UnityEngine;
using System.Collections.Generic;
using Opsive.ThirdPersonController;

[DisallowMultipleComponent]
public partial class ShoppingTrigger : MonoBehaviour
{
    //選択肢オブジェクト
    public List<ItemSub> itemsub = new List<ItemSub>();

    /// <summary>
    /// The object is registered as ShopCharacter only when it carries a ChatEvent, meaning the shop
    /// itself can talk.
    /// </summary>
    void Awake()
    {
        //キャラクターを登録
        ChatEvent chat = gameObject.GetComponent<ChatEvent>();
        if (chat != null)
        {
            ShopCharacter = gameObject;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Trigger colliders are skipped, so only a solid Player-tagged collider opens or closes
        // the shop.
        if (!col.isTrigger)
        {
            if (col.tag == "Player")
            {
                //購入ボタンを表示する
                SystemManager.Instance.CF2_ChangeButtonVisible_Buy(true);
                SystemManager.Instance.m_ShoppingTrigger = this;
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (!col.isTrigger)
        {
            if (col.tag == "Player")
            {
                //購入ボタンを非表示
                SystemManager.Instance.CF2_ChangeButtonVisible_Buy(false);
                // Cleared unconditionally, even if another ShoppingTrigger registered itself in
                // the meantime.
                SystemManager.Instance.m_ShoppingTrigger = null;
            }
        }
    }

    public void ShoppingCanvasShow()
    {
        //選択肢にアイテム内容と値段を入れる
        ShoppingSentakuManager.Instance.UpdateSentakusiCanvas(itemsub);
    }
}
