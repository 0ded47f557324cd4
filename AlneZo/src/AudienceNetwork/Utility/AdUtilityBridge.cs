using UnityEngine;

namespace AudienceNetwork.Utility {
  internal class AdUtilityBridge : IAdUtilityBridge {
    static public readonly IAdUtilityBridge Instance = createInstance();

    internal AdUtilityBridge() {}

    private static IAdUtilityBridge createInstance()
    {
      // Only Android gets the Android bridge. Every other platform, including iOS and the
      // editors, gets the fixed-value base class.
      if (Application.platform == RuntimePlatform.Android)
      {
          return new AdUtilityBridgeAndroid();
      }
      else
      {
          return new AdUtilityBridge();
      }
    }

    /// <summary>
    /// Fixed values: width and height are the device size divided by convert's 2, e.g. 2208 / 2 =
    /// 1104 and 1242 / 2 = 621.
    /// </summary>
    public virtual double deviceWidth() {
      return 2208;
    }

    public virtual double deviceHeight() {
      return 1242;
    }

    public virtual double width() {
      return 1104;
    }

    public virtual double height() {
      return 621;
    }

    public virtual double convert(double deviceSize) {
      return 2;
    }

    public virtual void prepare() {}
  }
}
