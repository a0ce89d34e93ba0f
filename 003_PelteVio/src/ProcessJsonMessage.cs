using UnityEngine;


/// <summary>
/// 网络请求返回结果的参数集
/// </summary>
public class ProcessJsonMessage
{
    /// <summary>
    /// Outcome code of the processing step.
    /// </summary>
    public ProcessJsonResult ResultCode;///　处理的结果
    public string Message;///　返回的消息
    public object obj;/// 返回的对象
}
