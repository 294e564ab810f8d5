/// <summary>
/// none is 0, so a default netError_level means no network error.
/// </summary>
public enum netError_level
{
    none = 0,   // 无网络异常
    low,        // 自己重试，不提示
    hight       // 中断处理流程，把异常描述以对话框形式显示，提示关闭或者重试
}
