/*
 * Declares the button sets and icon kinds that a dialog can be shown with.
 */
using Framework.UIComponent;

namespace Framework.AppBar.Dialog
{
  public enum ButtonEnum
  {
    YesNoCancel,
    RetryCancel,
    OKCancel,
    OK
  }

  public enum ImageEnum
  {
    ERROR,
    HELP,
    INFO,
    WARNING
  }
}
