namespace VELROTOR.Util.HttpAccessor
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.IO.Compression;

    /// <summary>
    /// HttpAccessorクラス用の接続先確立・終了処理・返し値代理用デリゲート
    /// </summary>
    /// <param name="e">処理中に発生した例外があれば返されるオブジェクト（なければnull）</param>
    /// <param name="statusCode">ステートコード</param>
    public delegate void TerminateConnectionDelegate(Exception e, HttpStatusCode statusCode);

    /// <summary>
    /// HttpAccessorクラス用の接続先確立時へのデリゲート
    /// </summary>
    public delegate void VoidDelegate();

    /// <summary>
    /// HttpAccessorクラス用の返し値代理用デリゲート
    /// </summary>
    /// <param name="xml">returnで受け取った戻り値</param>
    public delegate void ParseAndUpdateDelegate(string xml);

/// <summary>
/// Implementations report failure through Exception and StatusCode rather than throwing; callbacks
/// must be set before RunSync or RunAsync starts.
/// </summary>
public interface IHttpBase
{
    /// <summary>
    /// ステータスコードです
    /// </summary>
    System.Net.HttpStatusCode StatusCode { get; }
    
    /// <summary>
    /// 実行中かどうかです
    /// </summary>
    bool IsRunning { get; }
    
    /// <summary>
    /// クエリです
    /// </summary>
    System.Collections.Generic.Dictionary<string, string> Queries { get; set; }
    
    /// <summary>
    /// リクエストパスです
    /// </summary>
    string RequestPath { get; set; }
    
    /// <summary>
    /// 処理をデリゲートで行います
    /// </summary>
    VoidDelegate DelegateThreadStart { set; }
    
    /// <summary>
    /// 終了処理をデリゲートで行います
    /// </summary>
    TerminateConnectionDelegate DelegateThreadComplete { set; }
    
    /// <summary>
    /// Exceptionです
    /// </summary>
    System.Exception Exception { get; }

    /// <summary>
    /// （HTTP）リクエストを非同期で送ります
    /// </summary>
    void RunAsync();

    /// <summary>
    /// （HTTP）リクエストを同期で送ります
    /// </summary>
    void RunSync();
}

}
