/*
 * Test base that writes pattern files into its own temporary folder, which Dispose deletes with
 * everything in it. xUnit builds and disposes one instance per test.
 */
namespace AntennaPattern.Tests {
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using PlanningFiles.Files;

  /* Writes small pattern files into a temporary folder */
  public class PatternFiles : IDisposable {
    protected readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Parts are joined in order into one file under a random name, so a call with no parts writes
    /// an empty file.
    /// </summary>
    public string Write(params IEnumerable<string>[] parts) {
      string path = Path.Combine(_dir,Path.GetRandomFileName());
      List<string> lines = new List<string>();
      foreach(IEnumerable<string> part in parts) lines.AddRange(part);
      File.WriteAllLines(path,lines);
      return path;
    }

    /* A section header and 360 lines "angle level", one a degree */
    public static IEnumerable<string> Section(string name,Func<int,double> level) {
      yield return name + " 360";
      // The invariant culture keeps a point as the decimal sign.
      for(int a = 0;a < 360;a++) yield return a + " " + level(a).ToString(CultureInfo.InvariantCulture);
    }

    public PlanetFile Load(Func<int,double> horz,Func<int,double> vert,params string[] header) {
      PlanetFile file = new PlanetFile();
      // The header lines come before both sections.
      Assert.True(file.LoadFromFile(Write(header,Section("HORIZONTAL",horz),Section("VERTICAL",vert))));
      return file;
    }

    public void Dispose() {
      Directory.Delete(_dir,true);
    }
  }
}
