// Stand-in for DevExpress (not served by any registry): a small working replacement built on Windows Forms.
namespace DevExpress.XtraSplashScreen
{
  /// <summary>An overlay shown over a control by SplashScreenManager.ShowOverlayForm.</summary>
  public interface IOverlaySplashScreenHandle
  {
    void Close();
  }
}
