/*
 * Exposes a static read-only Build string property with a fixed value.
 */
namespace AudienceNetwork {
  public class SdkVersion {
    public static string Build {
      get {
        return "";
      }
    }
  }
}
