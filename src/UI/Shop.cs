/// <summary>
/// 商店界面 (UIShopPanel)
/// </summary>
public class Shop : CarUIBase
{
}
