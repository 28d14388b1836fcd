namespace Common.Utils {
  using System.Globalization;

  /// <summary>
  /// Number parsing for pattern files, which write numbers with a point whatever the culture.
  /// </summary>
  public static class Utils {
    public static bool IsNumber(string s) {
      double value;
      return IsNumber(s,out value);
    }

    public static bool IsNumber(string s,out double value) {
      return double.TryParse(s,NumberStyles.Float,CultureInfo.InvariantCulture,out value);
    }

    public static float ToFloat(string s) {
      return float.Parse(s,NumberStyles.Float,CultureInfo.InvariantCulture);
    }
  }
}
