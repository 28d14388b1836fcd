/*
 * Typed list of PointF values on CollectionBase; the indexer casts each stored object back to
 * PointF and both Add overloads return the new index.
 */
namespace Commom.Classes {
  using System.Collections;
  using System.Drawing;

  public class PointCollection : System.Collections.CollectionBase {
    public PointCollection() : base(){
    }

    public PointF this[int index] {
      get { return (PointF)List[index]; }
      set { List[index] = value; }
    }
    public int Add(PointF p) {
      return List.Add(p);
    }
    public int Add(float x,float y) {
      return Add(new PointF(x,y));
    }
  }

}
