/*
 * Checks the surface built from both resampled patterns, the vertex buffers drawn from it and the
 * colour blending. The create helper resamples a loaded file and runs either CreateSurface or
 * CreateSurface2.
 */
namespace AntennaPattern.Tests {
  using System.Drawing;
  using Commom.Classes;
  using Common.Types;
  using Microsoft.DirectX.Direct3D;
  using Planet3d;
  using PlanningFiles.Files;

  public class SurfaceCreatorTests : PatternFiles {
    static SurfaceCreator create(PlanetFile file,bool swapped) {
      PointCollection horz = new PointCollection();
      PointCollection vert = new PointCollection();
      file.GetUniformHorzPoints(horz);
      file.GetUniformVertPoints(vert);
      SurfaceCreator creator = new SurfaceCreator();
      if(swapped) creator.CreateSurface2(horz,vert);
      else creator.CreateSurface(horz,vert);
      return creator;
    }

    static CustomVertex.PositionColored[] vertices(VertexBuffer vb) {
      return (CustomVertex.PositionColored[])vb.Lock(0,0);
    }

    [Fact]
    public void CreatesSurfaceFromBothPatterns() {
      PlanetFile file = Load(a => a * 0.01,a => a * 0.1);
      SurfaceCreator creator = create(file,false);
      SurfaceCreator swapped = create(file,true);

      // Index 10 gives azimuth -180 + 2 * 10 = -160 and index 100 gives elevation -180 + 2 * 100 =
      // 20. The levels there, 200 * 0.01 and 20 * 0.1, each become -2 and add up to -4.
      Polar3d p = creator.Surface[10,100];
      Assert.Equal(20f,p.Phi);
      Assert.Equal(-160f,p.Theta);
      Assert.Equal(-2f - 2f,p.Rho,4);
      // CreateSurface2 must give the transpose of CreateSurface.
      for(int i = 0;i < 181;i++) {
        for(int j = 0;j < 181;j++) Assert.Equal(creator.Surface[i,j],swapped.Surface[j,i]);
      }
    }

    [Fact]
    public void BuildsVertexBuffers() {
      SurfaceCreator creator = create(Load(a => 0,a => 10),false);
      Device dev = new Device();

      CustomVertex.PositionColored[] axis = vertices(creator.GetAxis(dev));
      CustomVertex.PositionColored[] grid = vertices(creator.GetGrid(dev));
      CustomVertex.PositionColored[] mesh = vertices(creator.GetVertexBuffer(dev,null,null));
      CustomVertex.PositionColored[] test = vertices(creator.GetTest(dev));

      Assert.Equal(6,axis.Length);
      Assert.Equal(1.25f,axis[1].X);
      // Over 181 by 181 cells, the grid takes 8 vertices each and the mesh 6.
      Assert.Equal(181 * 181 * 8,grid.Length);
      Assert.Equal(181 * 181 * 6,mesh.Length);
      Assert.Equal(3,test.Length);
      Assert.Equal(Color.Cornsilk.ToArgb(),test[2].Color);
      // Cell 60,105: azimuth -60 and elevation 30, level -10 so radius 0.75.
      int ct = (60 * 180 + 105) * 6;
      foreach(CustomVertex.PositionColored v in new[] {grid[ct],mesh[ct]}) {
        // The expected values are about 0.325, -0.375 and 0.5625: x and z split 0.75 * cos 30 by
        // cos 60 and sin 60, and y is -0.75 * sin 30.
        Assert.Equal(0.75 * 0.8660254 * 0.5,v.X,5);
        Assert.Equal(-0.375,v.Y,5);
        Assert.Equal(0.75 * 0.8660254 * 0.8660254,v.Z,5);
      }
      Assert.Equal(Color.PaleVioletRed.ToArgb(),grid[ct].Color);
      Assert.Equal(Color.FromArgb(255,0,212).ToArgb(),mesh[ct].Color);
    }

    [Fact]
    public void BlendsColours() {
      SurfaceCreator creator = new SurfaceCreator();

      // At 0.75 across three colours the blend sits halfway from Black to White, and 127.5 comes
      // out as 127.
      Assert.Equal(Color.FromArgb(127,127,127),
                   creator.getGradient(new[] {Color.Red,Color.Black,Color.White},0.75f));
      Assert.Equal(Color.FromArgb(100,50,25),
                   creator.getGradient(Color.Black,Color.FromArgb(200,100,50),0.5f));
    }
  }
}
