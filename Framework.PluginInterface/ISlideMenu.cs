/*
 * Lets the host drive a side-menu add-in through a lifecycle: ShowMenu opens it at a triggered
 * edge, HideMenu retracts it after the area goes unvisited, and CloseMenu releases resources.
 * OnUpdateMenu reports changes through UpdateEventArgs, such as a readiness change listed as
 * UpdateObject.Ready.
 */
using System.Drawing;
using Framework.UIComponent;

namespace Framework.PluginInterface
{
  /// <summary>
  /// 程式UI版面配置
  /// </summary>
  public enum UILayoutEnum
  {
    /// <summary>
    /// None is 0, so it is the value an unset UILayoutEnum field holds.
    /// </summary>
    None = 0,
    TYPE1 = 1,
    TYPE2 = 2,
    TYPE3 = 3,
    TYPE4 = 4
  }

  /// <summary>
  /// 側邊選單
  /// </summary>
  public interface ISlideMenu
  {
    /// <summary>
    /// 程式ID
    /// </summary>
    int ID { get; }

    /// <summary>
    /// 程式UI版面配置類型
    /// </summary>
    /// <value>程式UI版面配置類型</value>
    /// <remarks>
    /// UILayoutEnum列舉常數，以數值給定，避免未來可能擴充，降低影響面。
    /// </remarks>
    UILayoutEnum Type { get; }

    /// <summary>
    /// 選單
    /// </summary>
    BaseMenu Menu { get; }

    /// <summary>
    /// 是否成功載入可運作狀態
    /// </summary>
    bool Ready { get; }

    /// <summary>
    /// 當觸發Edge時會呼叫此Function
    /// </summary>
    /// <param name="startPosition">呼叫觸發點座標，若為Edge.Left將蛇動的座標為個元件的Left Center，以此類推</param>
    void ShowMenu( uint edge, Point startPosition );

    /// <summary>
    /// 若長時間未經過該區域時會呼叫該Function，
    /// 收回選單
    /// </summary>
    void HideMenu();

    /// <summary>
    /// 若使用者認定該隱藏起來即關閉程式
    /// 使呼叫釋放資源
    /// </summary>
    /// <remarks>建議使用RexExit指令，設計為關閉應用程式</remarks>
    void CloseMenu();

    /// <summary>
    /// 更新事件
    /// </summary>
    event UpdateHandler OnUpdateMenu;
  }
}
