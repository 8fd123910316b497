using UnityEngine;

/// <summary>
/// 主界面调用背景图的接口实现
/// </summary>
public abstract class HomeApi : MonoBehaviour
{

    /// <summary>
    /// 是否自己关闭背景图
    /// </summary>
    public bool selfColseWindow;

    /// <summary>
    /// 关闭打开的界面
    /// </summary>
    public abstract void CloseWindow();

}
