/*
 * Event arguments holding a write-only visibility flag in a private field.
 */
using System;

namespace BrireTo.SDK.VelveDor.Utilities
{
  public partial class ProgressPushArgs : EventArgs
  {
    public bool IsVisible { set => _isVisible = value; }
    private bool _isVisible;
  }
}
