namespace System
{
  /// <summary>
  /// The icon a BalloonTip shows beside its title. None shows no icon.
  /// </summary>
  public enum BalloonTipIconType
  {
    None,
    Info,
    Warning,
    Error,
    UserDefined
  }
}
