namespace Common.Types {
  /// <summary>
  /// One point of the pattern surface: Phi is the elevation and Theta the azimuth in degrees, Rho
  /// the level in dB.
  /// </summary>
  public struct Polar3d {
    public float Phi,Theta,Rho;
    public Polar3d(float phi,float theta,float rho) {
      Phi = phi;
      Theta = theta;
      Rho = rho;
    }
  }
}
