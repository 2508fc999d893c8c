using System.ServiceProcess;

namespace Framework.PluginInterface
{
  /// <summary>
  /// 服務程式外掛元件
  /// </summary>
  public interface IServicePlugin
  {
    /// <summary>
    /// 程式ID
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 狀態
    /// </summary>
    bool Ready { get; }

    /// <summary>
    /// 當系統通知事件發生時，由系統呼叫
    /// </summary>
    /// <param name="changeDescription">事件傳遞的值</param>
    /// <remarks>
    /// 系統事件發生時，系統為了避免事件被不當阻斷，故而以多執行緒方式呼叫此函式，意即系統呼叫此函式後，不會再管此函式是否執行完畢，建議開發者不須對事件回傳結果。
    /// </remarks>
    void HandleSessionChangeProc( SessionChangeDescription changeDescription );
  }
}
