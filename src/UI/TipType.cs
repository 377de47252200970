/// <summary>
/// 提示框的按钮类型
/// </summary>
public enum TipType
{
    ConfirmCancle,
    Confirm,
    Quit,
}
