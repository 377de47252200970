/*
 * Sends HTTP POST requests, each as a coroutine on GameInterface. CreatePostRequest numbers the
 * request, records it, and passes it to DoRequest in a ParamTable. DoRequest waits for the
 * response, stores the text, and calls the callback with success or failure. Entries stay in the
 * request map until RemoveRequest is called with their id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public enum EHttpResultType
{
    EHttpReult_Success,
    EHttpReult_Failed,
}

/// <summary>
/// 一个网络请求和它的返回
/// </summary>
public class HttpRequest
{
    public uint pId;
    public string pUrl;
    public string pPostData;
    public Dictionary<string, string> pHeaders;
    public HttpRequestManager.RequestCallback pCallback;
    public string pResultText;
}

/// <summary>
/// 网络请求：每个请求是GameInterface上的一个协程，完成后回调
/// </summary>
public class HttpRequestManager : SingletonNoMono<HttpRequestManager>
{
    public delegate void RequestCallback(EHttpResultType result, HttpRequest request);

    private uint mNextId = 0;
    private Dictionary<uint, HttpRequest> mRequests = new Dictionary<uint, HttpRequest>();

    /// <summary>
    /// 创建POST请求并开始，返回请求id；isJson时以json格式发送
    /// </summary>
    public uint CreatePostRequest(string url, string postData, Dictionary<string, string> headers, RequestCallback callback, bool isJson)
    {
        HttpRequest request = new HttpRequest();
        // Pre-increment, so ids start at 1.
        request.pId = ++mNextId;
        request.pUrl = url;
        request.pPostData = postData;
        // The caller's headers are copied, so adding Content-Type never changes the caller's
        // dictionary.
        request.pHeaders = headers == null ? new Dictionary<string, string>() : new Dictionary<string, string>(headers);
        if (isJson)
        {
            request.pHeaders["Content-Type"] = "application/json";
        }
        request.pCallback = callback;
        mRequests.Add(request.pId, request);

        ParamTable table = new ParamTable();
        table.AddParam("request", request);
        GameInterface.Instance.DoCoroutine(DoRequest, table);
        return request.pId;
    }

    public void RemoveRequest(uint id)
    {
        mRequests.Remove(id);
    }

    private IEnumerator DoRequest(ParamTable table)
    {
        HttpRequest request = table.GetParam<HttpRequest>("request");
        // Posting a body makes WWW send POST. A null postData fails in GetBytes before any request
        // is sent.
        WWW www = new WWW(request.pUrl, Encoding.UTF8.GetBytes(request.pPostData), request.pHeaders);
        yield return www;
        // The response text is stored before the callback, on failure as well as success.
        request.pResultText = www.text;
        if (request.pCallback != null)
        {
            // Success means only that WWW reported no error.
            request.pCallback(www.error == null ? EHttpResultType.EHttpReult_Success : EHttpResultType.EHttpReult_Failed, request);
        }
    }
}
