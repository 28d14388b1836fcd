/*
 * Reduces a sampled curve to its turning points and finds the pair of points that bracket a given
 * X. GetLimits compares each point with the one before it and records every change of direction
 * plus the last point, tagging maxima with Id 1 and minima with Id 0. GetSorroundingPoints scans
 * such a list and expects it in ascending X.
 */
namespace Planet3d {
  using Commom.Classes;

  /* Структура для хранения двух значений */
  public struct PointEx {
    public float X,Y;
    /// <summary>
    /// GetLimits sets 1 for a maximum and 0 for a minimum.
    /// </summary>
    public int Id;
    public PointEx(float x,float y,int id) {
      X = x;
      Y = y;
      Id = id;
    }
  }

  public class PointExCollection : System.Collections.CollectionBase {
    public PointExCollection() : base() {
    }
    public PointEx this[int index] {
      get { return (PointEx)List[index]; }
      set { List[index] = value; }
    }
    
    public int Add(PointEx item) {
      return List.Add(item);
    }
  }

  /* Класс используется для поиска доменов кривой */
  public class LimitFinder {
    public LimitFinder() {}

    /// <summary>
    /// Equal Y counts as falling, the first point is never recorded, and fewer than two points
    /// leave dest empty. Example: Y values 1, 3, 2 give (3, Id 1) and then (2, Id 0).
    /// </summary>
    public static void GetLimits(PointCollection source,PointExCollection dest) {
      System.Drawing.PointF p,last;
      PointEx pl;
      bool v;
      bool direction = false;

      dest.Clear();
      for(int i = 1;i < source.Count;i++) {
        last = source[i];
        p = source[i - 1];

        if(i == 1) {
          if(p.Y < last.Y) {
            direction = true;
          }
          else {
            direction = false;
          }
        }

        v = last.Y > p.Y;
        if(v != direction) {
          if(v) {
            pl = new PointEx(p.X,p.Y,0);
          }
          else {
            pl = new PointEx(p.X,p.Y,1);
          }
          dest.Add(pl);
          direction = v;
        }

        if(i == source.Count - 1) {
          if(v) {
            pl = new PointEx(last.X,last.Y,1);
          }
          else {
            pl = new PointEx(last.X,last.Y,0);
          }
          dest.Add(pl);
        }
      }
    }

    /// <summary>
    /// Returns the first consecutive pair with p1.X &lt;= x &lt;= p2.X; with no such pair, both
    /// outputs stay all-zero.
    /// </summary>
    public static void GetSorroundingPoints(float x,PointExCollection points,
                                       out PointEx pt1,out PointEx pt2) 
    {
      pt1 = new PointEx(0,0,0);
      pt2 = pt1;

      PointEx p1,p2;
      bool flag = false;

      for(int i = 0;i < points.Count - 1;i++) {
        p1 = points[i];
        p2 = points[i+1];
        if(x >= p1.X && x <= p2.X) {
          pt1 = p1;
          pt2 = p2;
          flag = true;
          break;
        }
      }
      if(!flag) pt1.X = 0;
    }
  }
}
