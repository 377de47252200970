/*
 * Confirmation dialog that stores a price and an action type and shows itself. On confirm it hides
 * and forwards the price to the role purchase, car purchase or full-upgrade handler. Cancel only
 * hides.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 确认框：确认后按类型购买 (1角色 2车辆 4一键满级)
/// </summary>
public class Prompt : MonoBehaviour
{
    public Text info;
    public RoleInfo roleInfo;
    public CarInfo carInfo;

    private int price;
    private int type;

    public void SetInfo(string text, int price, int type, int n)
    {
        info.text = text;
        this.price = price;
        this.type = type;
        gameObject.SetActive(true);
    }

    //确认
    public void OnQueDingButtom()
    {
        gameObject.SetActive(false);
        // Any other type just closes the dialog with no action.
        if (type == 1)
        {
            roleInfo.GouMaiTaozhuang(price);
        }
        else if (type == 2)
        {
            carInfo.GouMaiTaozhuang(price);
        }
        else if (type == 4)
        {
            carInfo.ChengGongUpLv(price);
        }
    }

    //取消
    public void OnQuXiaoButtom()
    {
        gameObject.SetActive(false);
    }
}
