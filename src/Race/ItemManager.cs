/*
 * Applies a race item by id. Id 0 spawns a missile two units ahead of the player that is destroyed
 * after daodanTime, 1 starts the shield, and 3 starts nitro on the player's Player component.
 * Other ids do nothing.
 */
using UnityEngine;

/// <summary>
/// 道具：0导弹，1护盾，3氮气
/// </summary>
public class ItemManager : MonoBehaviour
{
    public GameObject daodan;
    public float daodanTime = 2;
    public float hudunTime = 5;
    public float danqiTime = 3;

    public void UseItem(int id, Transform player)
    {
        switch (id)
        {
            case 0:
                GameObject go = Instantiate(daodan, player.position + player.forward * 2, player.rotation);
                go.SetActive(true);
                Destroy(go, daodanTime);
                break;
            case 1:
                player.GetComponent<Player>().Hudun(hudunTime);
                break;
            case 3:
                player.GetComponent<Player>().Danqi(danqiTime);
                break;
        }
    }
}
