/*
 * Checks how LimitFinder marks the turning points of a level curve and how it finds the two points
 * on either side of an X value.
 */
namespace AntennaPattern.Tests {
  using System.Linq;
  using Commom.Classes;
  using Planet3d;

  public class LimitFinderTests {
    static PointCollection curve(params float[] levels) {
      PointCollection points = new PointCollection();
      for(int i = 0;i < levels.Length;i++) points.Add(i,levels[i]);
      return points;
    }

    static PointEx[] limits(PointCollection source) {
      PointExCollection dest = new PointExCollection();
      // The extra point is absent from every expected result, so GetLimits must clear the
      // collection it fills.
      dest.Add(new PointEx(9,9,9));
      LimitFinder.GetLimits(source,dest);
      return dest.Cast<PointEx>().ToArray();
    }

    [Fact]
    public void FindsTurningPointsAndEnd() {
      // Levels 0,2,5,3,1,4 peak at index 2 (Id 1), dip at index 4 (Id 0) and end rising at index 5
      // (Id 1).
      Assert.Equal(new[] {new PointEx(2,5,1),new PointEx(4,1,0),new PointEx(5,4,1)},
                   limits(curve(0,2,5,3,1,4)));
      Assert.Equal(new[] {new PointEx(1,3,0),new PointEx(2,4,1)},limits(curve(5,3,4)));
    }

    [Fact]
    public void FewerThanTwoPointsGiveNoLimits() {
      Assert.Empty(limits(curve(7)));
    }

    [Fact]
    public void FindsSurroundingPointsOrZeros() {
      PointExCollection points = new PointExCollection();
      points.Add(new PointEx(0,1,0));
      points.Add(new PointEx(2,5,1));
      points.Add(new PointEx(5,4,0));
      PointEx pt1,pt2;

      LimitFinder.GetSorroundingPoints(3,points,out pt1,out pt2);
      Assert.Equal(new PointEx(2,5,1),pt1);
      Assert.Equal(new PointEx(5,4,0),pt2);

      // X 6 lies past the last point at 5, so both come back as zero points.
      LimitFinder.GetSorroundingPoints(6,points,out pt1,out pt2);
      Assert.Equal(new PointEx(0,0,0),pt1);
      Assert.Equal(new PointEx(0,0,0),pt2);
    }
  }
}
