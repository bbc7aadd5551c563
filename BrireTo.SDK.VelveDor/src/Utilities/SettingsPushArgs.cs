/*
 * Event arguments holding a write-only message string in a private field.
 */
using System;

namespace BrireTo.SDK.VelveDor.Utilities
{
  public partial class SettingsPushArgs : EventArgs
  {
    public string Message { set => _message = value; }
    private string _message;
  }
}
