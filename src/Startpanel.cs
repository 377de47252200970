/*
 * Builds a hidden test panel of gift buttons. Start clones the GiftChild0 template once per
 * GiftData entry, labels each clone with its key and routes its click to UIManager.GiftClick. It
 * then hides the group and a list button until the S key toggles them. The list button requests
 * three fixed gift types at once through GiftClickList.
 */
using System.Collections.Generic;
using UnityEngine;

public class Startpanel : CarUIBase
{
    private CarUIButton ListBtn;

    private GameObject GiftGroup;
    private GameObject GiftBtnOb;
    /// <summary>
    /// Awake finds the group and the template, which Start then uses to add the buttons.
    /// </summary>
    private void Awake()
    {
        GiftGroup = transform.Find("GiftGroup").gameObject;
        GiftBtnOb = transform.Find("GiftGroup/GiftChild0").gameObject;

    }
    private class GiftBtnClass : CarUIBase
    {
        private CarUIText uitext;
        private CarUIButton ImgBtn;
        private int id;

        public delegate void GoodsDelegate(int GoodsId);

        public GoodsDelegate OnGoodBuySuccess;
        /// <summary>
        /// Stores the key as the id passed to OnGoodBuySuccess and shows that id on the ID label.
        /// </summary>
        public void Init(int index)
        {
          
            uitext = GetElement<CarUIText>("ID");
            ImgBtn = GetElement<CarUIButton>("ImgBtn");
            ImgBtn.onBindEventClick(ButtonClick);
            id = index;
            uitext.SetText(id.ToString());
        }

        private void ButtonClick(GameObject go)
        {
            if (OnGoodBuySuccess != null)
            {
                OnGoodBuySuccess(id);
            }
        }
    }


    private bool flagForTest;
    private void Start()
    {
        flagForTest = false;
        foreach (var giftData in ConfigDataT<GiftData>.dataMap)
        {
            // Each clone is named GiftChild plus its key; for example, key 4 gives GiftChild4.
            var giftBtn = AddElement<GiftBtnClass>(GiftBtnOb, string.Format("GiftChild{0}", giftData.Key));
            giftBtn.Init(giftData.Key);
            giftBtn.OnGoodBuySuccess = UIManager.Instance.GiftClick;
            giftBtn.Show();
        }



        ListBtn = GetElement<CarUIButton>("TestGroup/ListBtn");
        ListBtn.Show();
        ListBtn.onBindEventClick(ButtonClick);

        GiftGroup.SetActive(false);
        ListBtn.SetActive(false);
    }


    void Update()
    {
        // S flips one flag shared by the gift group and the list button, so both are always shown
        // or hidden together.
        if (Input.GetKeyDown(KeyCode.S))
        {
            flagForTest = !flagForTest;
            GiftGroup.SetActive(flagForTest);
            ListBtn.SetActive(flagForTest);
        }
    }

    private void ButtonClick(GameObject go)
    {
        if (go.name.Equals(ListBtn.name))
        {
            List<int> _List = new List<int>();
            _List.Add((int)GiftType.一元钻石包);
            _List.Add((int)GiftType.两元包裹);
            _List.Add((int)GiftType.五元生存金);

            UIManager.Instance.GiftClickList(_List, null);
        }
    }

  

}
