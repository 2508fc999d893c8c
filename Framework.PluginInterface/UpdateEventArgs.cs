/*
 * Carries an add-in's update notice: the handler delegate, the enum of items that can change, and
 * arguments holding the add-in ID with a list of changed items that is built on first access.
 */
using System;
using System.Collections.ObjectModel;

namespace Framework.PluginInterface
{
  public delegate void UpdateHandler( object sender, UpdateEventArgs args );

  /// <summary>
  /// Update 可能之項目
  /// </summary>
  public enum UpdateObject
  {
    Ready = 0
  }

  /// <summary>
  /// Update 參數
  /// </summary>
  public class UpdateEventArgs : EventArgs
  {
    private int id = -1;
    private Collection<UpdateObject> updateObjects;

    public int ID
    {
      get
      {
        return id;
      }
      set
      {
        id = value;
      }
    }

    public Collection<UpdateObject> UpdateObjects
    {
      get
      {
        // Never returns null; the list is created once and then reused.
        if ( updateObjects == null )
          updateObjects = new Collection<UpdateObject>();
        return updateObjects;
      }
    }

    public UpdateEventArgs( int pluginID )
    {
      id = pluginID;
    }
  }
}
