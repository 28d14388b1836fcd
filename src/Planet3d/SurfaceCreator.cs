/*
 * Builds a 181 by 181 grid of Polar3d samples from two lists of (angle, level) points and turns it
 * into Direct3D vertex buffers. GetGrid and GetVertexBuffer read whatever CreateSurface or
 * CreateSurface2 last stored in _surface and map each cell from degrees to Cartesian coordinates
 * with radius (40 + Rho) / 40. GetGrid emits edge pairs, and GetVertexBuffer emits two triangles
 * per cell coloured by Phi through getGradient. GetAxis and GetTest build small fixed buffers that
 * do not use the grid.
 */
namespace Planet3d {
  using System;
  using Microsoft.DirectX;
  using Microsoft.DirectX.Direct3D;
  using System.Drawing;
  using Commom.Classes;
  using Common.Types;

  public class SurfaceCreator {
    /// <summary>
    /// Indexed [row, column]; cells no CreateSurface call writes keep their earlier contents.
    /// </summary>
    Polar3d[,] _surface;
    int _size;
    public SurfaceCreator() {
      // 181 matches the count GetUniformPoints in PlanetFile produces, one point per 2 degrees
      // from -180 to 180.
      _size = 181;
      _surface = new Polar3d[_size,_size];
    }

    public Polar3d[,] Surface {
      get { return _surface; }
    }

    /// <summary>
    /// Row i takes Theta and a base level from horzPoints[i], and column j takes Phi and an added
    /// level from vertPoints[j], so Rho is the sum of both Y values, e.g. -3 and -5 give -8. A list
    /// longer than 181 points throws IndexOutOfRangeException.
    /// </summary>
    public void CreateSurface(PointCollection horzPoints,PointCollection vertPoints) {
      for(int i = horzPoints.Count - 1;i >= 0;i--) {
        for(int j = 0;j < vertPoints.Count;j++) {
          float horzLevel = horzPoints[i].Y;
          float theta = horzPoints[i].X;
          float rho = vertPoints[j].Y + horzLevel;
          float phi = vertPoints[j].X;
          _surface[i,j] = new Polar3d(phi,theta,rho);
        }
      }
    }

    /// <summary>
    /// Same as CreateSurface with the roles of the two patterns swapped: rows run over the vertical
    /// pattern and columns over the horizontal one.
    /// </summary>
    public void CreateSurface2(PointCollection horzPoints,PointCollection vertPoints) {
      for(int i = vertPoints.Count - 1;i >= 0;i--) {
        for(int j = 0;j < horzPoints.Count;j++) {
          float vertLevel = vertPoints[i].Y;
          float phi = vertPoints[i].X;
          float rho = horzPoints[j].Y + vertLevel;
          float theta = horzPoints[j].X;
          _surface[i,j] = new Polar3d(phi,theta,rho);
        }
      }
    }

    /// <summary>
    /// Three vertex pairs in gray, one per axis: X from -0.25 to 1.25, Y from 0 down to -0.5, Z
    /// from -0.75 to 0.75.
    /// </summary>
    public VertexBuffer GetAxis(Device dev) {
      Color color = Color.Gray;
      VertexBuffer vb = new VertexBuffer(typeof(CustomVertex.PositionColored),6,
                                         dev,Usage.WriteOnly,
                                         CustomVertex.PositionColored.Format,
                                         Pool.Managed);
      // Lock(0, 0) locks the whole buffer and returns it as a writable array; Unlock must follow
      // before the device can use it.
      CustomVertex.PositionColored[] data = (CustomVertex.PositionColored[])vb.Lock(0,0);
      //X
      data[0].X = -0.25f; data[0].Y = 0; data[0].Z = 0; data[0].Color = color.ToArgb();
      data[1].X =  1.25f; data[1].Y = 0; data[1].Z = 0; data[1].Color = color.ToArgb();
      //Y
      data[2].X = 0; data[2].Y = 0;     data[2].Z = 0; data[2].Color = color.ToArgb();
      data[3].X = 0; data[3].Y = -0.50f; data[3].Z = 0; data[3].Color = color.ToArgb();
      //Z
      data[4].X = 0; data[4].Y = 0; data[4].Z = -0.75f; data[4].Color = color.ToArgb();
      data[5].X = 0; data[5].Y = 0; data[5].Z =  0.75f; data[5].Color = color.ToArgb();
      vb.Unlock();
      return vb;
    }

    public VertexBuffer GetGrid(Device dev) {
      Polar3d[] buf = new Polar3d[4];
      int max = _size * _size * 2 * 4;
      int i,j,k;
      float r;
      int ct = 0;
      // Corners are 0=(i,j), 1=(i,j+1), 2=(i+1,j+1), 3=(i+1,j); the loop reads the first six
      // entries, giving edges 0-1, 1-2 and 2-3 of each cell.
      int[] index =  new int[]{0,1,1,2,2,3,3,0};
      float phi,theta,rho,rp,tp;

      VertexBuffer vb = new VertexBuffer(typeof(CustomVertex.PositionColored),max,
                                         dev,Usage.WriteOnly,
                                         CustomVertex.PositionColored.Format,
                                         Pool.Managed);
      CustomVertex.PositionColored[] data = (CustomVertex.PositionColored[])vb.Lock(0,0);
      for(i = 0;i < _size - 1;i++) {
        for(j = 0;j < _size - 1;j++) {
          buf[0] = _surface[i,j];
          buf[1] = _surface[i,j+1];
          buf[2] = _surface[i+1,j+1];
          buf[3] = _surface[i+1,j];
          for(k = 0;k < 6;k++) {
            // Phi and Theta are negated and turned into radians; Phi sets the height (Y = r sin
            // Phi) and Theta the direction around the Y axis.
            phi = -buf[index[k]].Phi;
            theta = -buf[index[k]].Theta;
            rho = buf[index[k]].Rho;
            rp = phi * (float)(Math.PI / 180.0);
            tp = theta * (float)(Math.PI / 180.0);
            // Rho 0 gives radius 1 and -20 gives 0.5, and anything at or below -40 collapses to
            // the centre.
            r = (40f + rho)/40f;
            if(r < 0) r = 0;
            data[ct].X = (float)(r * Math.Cos(rp) * Math.Cos(tp));
            data[ct].Y = (float)(r * Math.Sin(rp));
            data[ct].Z = (float)(r * Math.Cos(rp) * Math.Sin(tp));
            data[ct].Color = Color.PaleVioletRed.ToArgb();
            ct++;
          }
        }
      }
      vb.Unlock();
      return vb;
    }

    public VertexBuffer GetVertexBuffer(Device dev,PointCollection vertPoints,PointExCollection points) {
      Color[] colors = new Color[] {Color.Red,Color.Magenta,Color.Red,Color.Magenta,Color.Magenta,Color.Red,
                                    Color.Magenta,Color.Magenta,Color.Red,Color.Magenta,Color.Red};
      Polar3d[] buf = new Polar3d[4];
      int max = _size * _size * 2 * 3;
      int i,j,k;
      float r;
      int ct = 0;
      // Two triangles per cell, corners 0-1-2 and 2-3-0, using GetGrid's corner numbering.
      int[] index =  new int[] {0,1,2,2,3,0};
      float phi,theta,rho,rp,tp;

      VertexBuffer vb = new VertexBuffer(typeof(CustomVertex.PositionColored),max,
                                         dev,Usage.WriteOnly,
                                         CustomVertex.PositionColored.Format,
                                         Pool.Managed);
      CustomVertex.PositionColored[] data = (CustomVertex.PositionColored[])vb.Lock(0,0);
      for(i = 0;i < _size - 1;i++) {
        for(j = 0;j < _size - 1;j++) {
          buf[0] = _surface[i,j];
          buf[1] = _surface[i,j+1];
          buf[2] = _surface[i+1,j+1];
          buf[3] = _surface[i+1,j];
          for(k = 0;k < 6;k++) {
            phi = -buf[index[k]].Phi;
            theta = -buf[index[k]].Theta;
            rho = buf[index[k]].Rho;
            rp = phi * (float)(Math.PI / 180.0);
            tp = theta * (float)(Math.PI / 180.0);
            r = (40f + rho)/40f;
            if(r < 0) r = 0;
            data[ct].X = (float)(r * Math.Cos(rp) * Math.Cos(tp));
            data[ct].Y = (float)(r * Math.Sin(rp));
            data[ct].Z = (float)(r * Math.Cos(rp) * Math.Sin(tp));
            // phi is already negated, so (phi + 180) / 360 maps -180..180 degrees to 0..1; phi 0
            // gives ratio 0.5, step 5 of 11 colours, exactly Red.
            data[ct].Color = getGradient(colors,(phi + 180f) / 360f).ToArgb();
            ct++;
          }
        }
      }
      vb.Unlock();
      return vb;
    }

    /// <summary>
    /// ratio selects a fractional position in colors and blends the two neighbours linearly; e.g.
    /// 0.25 over 11 colours gives step 2.5, halfway between Red and Magenta, so (255, 0, 127) after
    /// truncation. A ratio outside 0..1 or an empty array throws IndexOutOfRangeException, and the
    /// result is always opaque.
    /// </summary>
    public Color getGradient(Color[] colors, float ratio) {
      Color startColor;
      Color endColor;

      int last = colors.Length - 1;

      float step = last * ratio;

      int i1 = (int)Math.Floor(step);
      int i2 = (int)Math.Ceiling(step);

      // find percent step did roll between floor and ceiling
      float percent = step - i1;

      // get the pair of colors we need to gradiate between
      startColor = colors[i1];
      endColor = colors[i2];

      float red1 = startColor.R;
      float green1 = startColor.G;
      float blue1 = startColor.B;

      float red2 = endColor.R;
      float green2 = endColor.G;
      float blue2 = endColor.B;

      float dred = red1 + (red2 - red1) * percent;
      float dgreen = green1 + (green2 - green1) * percent;
      float dblue = blue1 + (blue2 - blue1) * percent;
      return Color.FromArgb((int)dred,(int)dgreen,(int)dblue);
    }

    /// <summary>
    /// Ratio 0 returns fromColor's RGB and 1 returns toColor's; a ratio outside 0..1 can push a
    /// channel past 0..255, which Color.FromArgb rejects with ArgumentException.
    /// </summary>
    public Color getGradient(Color fromColor,Color toColor,float ratio) {
      float red1 = fromColor.R;
      float green1 = fromColor.G;
      float blue1 = fromColor.B;

      float red2 = toColor.R;
      float green2 = toColor.G;
      float blue2 = toColor.B;

      float dred = red1 + (red2 - red1) * ratio;
      float dgreen = green1 + (green2 - green1) * ratio;
      float dblue = blue1 + (blue2 - blue1) * ratio;
      return Color.FromArgb((int)dred,(int)dgreen,(int)dblue);
    }

    /// <summary>
    /// A single triangle at depth 0.5 with a different colour at each corner.
    /// </summary>
    public VertexBuffer GetTest(Device dev) {
      VertexBuffer vb = new VertexBuffer(typeof(CustomVertex.PositionColored),3,
                                          dev,0,VertexFormats.Position,
                                          Pool.Managed);
      CustomVertex.PositionColored[] data =
          (CustomVertex.PositionColored[])vb.Lock(0,0);
      data[0].X = -1f;
      data[0].Y = -1f;
      data[0].Z = 0.5f;
      data[0].Color = Color.DarkGoldenrod.ToArgb();
      data[1].X = 1f;
      data[1].Y = -1f;
      data[1].Z = 0.5f;
      data[1].Color = Color.MediumOrchid.ToArgb();
      data[2].X = 0;
      data[2].Y = 0;
      data[2].Z = 0.5f;
      data[2].Color = Color.Cornsilk.ToArgb();
      vb.Unlock();
      return vb;
    }
  }
}
