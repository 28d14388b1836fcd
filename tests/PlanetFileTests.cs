/*
 * Checks that PlanetFile reads header values and both level sections whatever the culture, rejects
 * a file that lacks a section, and resamples the levels to two-degree steps. It also round-trips a
 * StringList through a file.
 */
namespace AntennaPattern.Tests {
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using Commom.Classes;
  using Common.Types;
  using PlanningFiles.Files;

  public class PlanetFileTests : PatternFiles {
    [Fact]
    public void LoadsHeaderAndSections() {
      // Of the two GAIN lines, the expected values match only the first, 17.5 dBi.
      string path = Write(new[] {"FREQUENCY 1800.5","H_WIDTH 65","V_WIDTH 7","GAIN 17.5 dBi","GAIN 3 dBd"},
                          Section("HORIZONTAL",a => a * 0.5),Section("VERTICAL",a => -a));
      PlanetFile file = new PlanetFile();
      CultureInfo culture = CultureInfo.CurrentCulture;
      // A culture with a decimal comma must not change how the file's numbers are read.
      CultureInfo.CurrentCulture = new CultureInfo("de-DE");
      try {
        Assert.True(file.LoadFromFile(path));
      }
      finally {
        // The culture is restored in finally, so a failed load cannot leave the comma culture in
        // place for later tests.
        CultureInfo.CurrentCulture = culture;
      }
      Assert.Equal(1800.5f,file.Frequency);
      Assert.Equal(65f,file.HorzWidth);
      Assert.Equal(7f,file.VertWidth);
      Assert.Equal(17.5f,file.Gain);
      Assert.Equal(GainType.Dbi,file.GainType);
      Assert.Equal(360,file.HorzPoints.Count);
      Assert.Equal(360,file.VertPoints.Count);
      // Points keep the file's angle and level: 359 * 0.5 = 179.5.
      Assert.Equal(new System.Drawing.PointF(359,179.5f),file.HorzPoints[359]);
      Assert.Equal(new System.Drawing.PointF(0,0),file.VertPoints[0]);
      Assert.Equal(new System.Drawing.PointF(359,-359),file.VertPoints[359]);
    }

    [Fact]
    public void ReadsLobeSectionsAndBeamWidth() {
      // BEAM_WIDTH is expected to set the horizontal width, and HOR_LOBE and VER_LOBE to serve as
      // the two sections.
      string path = Write(new[] {"BEAM_WIDTH 90","GAIN 15 dBd"},
                          Section("HOR_LOBE",a => 1),Section("VER_LOBE",a => 2));
      // Loading again into the same object replaces the points read before.
      PlanetFile file = Load(a => 0,a => 0);

      Assert.True(file.LoadFromFile(path));
      Assert.Equal(90f,file.HorzWidth);
      Assert.Equal(GainType.Dbd,file.GainType);
      Assert.Equal(360,file.HorzPoints.Count);
      Assert.Equal(2f,file.VertPoints[0].Y);
    }

    [Theory]
    [InlineData("GAIN",0f)]
    [InlineData("GAIN 12 dB",12f)]
    public void GainWithoutNumberOrKnownUnitHasNoType(string line,float gain) {
      PlanetFile file = Load(a => 0,a => 0,line);

      Assert.Equal(gain,file.Gain);
      Assert.Equal(GainType.None,file.GainType);
    }

    [Fact]
    public void MissingSectionOrFileGivesFalse() {
      // A file with only one section, or no file at all, gives false rather than an exception.
      Assert.False(new PlanetFile().LoadFromFile(Write(Section("HORIZONTAL",a => 0))));
      Assert.False(new PlanetFile().LoadFromFile(Write(Section("VERTICAL",a => 0))));
      Assert.False(new PlanetFile().LoadFromFile(Path.Combine(_dir,"missing.txt")));
    }

    [Fact]
    public void ResamplesToEvenDegreesWithNegativeLevels() {
      PlanetFile file = Load(a => a,a => -a * 0.5);
      PointCollection horz = new PointCollection();
      PointCollection vert = new PointCollection();

      file.GetUniformHorzPoints(horz);
      file.GetUniformVertPoints(vert);

      // The 181 points run from -180 to 180 every 2 degrees, and a negative angle takes the level
      // found at that angle plus 360.
      Assert.Equal(181,horz.Count);
      Assert.Equal(new System.Drawing.PointF(-180,-180),horz[0]);
      // At -178 the level read at 182 is 182 and appears as -182, while vert[45] at -90 keeps the
      // already negative -135 read at 270.
      Assert.Equal(new System.Drawing.PointF(-178,-182),horz[1]);
      Assert.Equal(new System.Drawing.PointF(2,-2),horz[91]);
      Assert.Equal(new System.Drawing.PointF(180,-180),horz[180]);
      Assert.Equal(181,vert.Count);
      Assert.Equal(new System.Drawing.PointF(-90,-135),vert[45]);
    }

    [Fact]
    public void StringListSavesAndLoadsLines() {
      StringList list = new StringList();
      list.Add("FREQUENCY 1800");
      list.Add("");
      list.Add("0 -1.5");
      string path = Write();
      list.SaveToFile(path);

      StringList read = new StringList();
      read.LoadFromFile(path);

      // The blank line survives the round trip.
      Assert.Equal(new[] {"FREQUENCY 1800","","0 -1.5"},read.Cast<string>());
    }
  }
}
