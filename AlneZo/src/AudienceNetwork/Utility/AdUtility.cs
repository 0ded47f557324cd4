/*
 * Static internal wrappers that pass screen width, height, size conversion and preparation
 * straight to the shared bridge instance picked by platform at startup, adding no logic of their
 * own.
 */
namespace AudienceNetwork.Utility {
  public class AdUtility {
    static internal double width()
    {
      return AdUtilityBridge.Instance.width();
    }
 
    static internal double height()
    {
      return AdUtilityBridge.Instance.height();
    }
    
    static internal double convert(double deviceSize)
    {
      return AdUtilityBridge.Instance.convert(deviceSize);
    }

    static internal void prepare() {
      AdUtilityBridge.Instance.prepare();
    }
  }
}
