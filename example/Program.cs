/*
 * Loads the antenna pattern file named by the first argument, prints its header values and point
 * counts, and exits with 1 if loading fails. On success it resamples both patterns to evenly
 * spaced points and prints the turning points found on the horizontal curve. It then builds the 3D
 * surface and prints how many vertices its axis, grid and mesh buffers hold. The surface is
 * created before any buffer is requested, and the mesh call takes the vertical points and the
 * horizontal limits.
 */
namespace Example {
  using System;
  using Commom.Classes;
  using Microsoft.DirectX.Direct3D;
  using Planet3d;
  using PlanningFiles.Files;

  /* Loads a pattern file given as the only argument and builds its surface */
  public class Program {
    public static int Main(string[] args) {
      PlanetFile file = new PlanetFile();
      if(!file.LoadFromFile(args[0])) {
        Console.WriteLine("Could not load " + args[0]);
        return 1;
      }
      Console.WriteLine("Frequency: " + file.Frequency);
      Console.WriteLine("HorzWidth: " + file.HorzWidth);
      Console.WriteLine("VertWidth: " + file.VertWidth);
      Console.WriteLine("Gain: " + file.Gain + " " + file.GainType);
      Console.WriteLine("Points: " + file.HorzPoints.Count + " horizontal, " +
                        file.VertPoints.Count + " vertical");

      PointCollection horz = new PointCollection();
      PointCollection vert = new PointCollection();
      file.GetUniformHorzPoints(horz);
      file.GetUniformVertPoints(vert);
      PointExCollection limits = new PointExCollection();
      LimitFinder.GetLimits(horz,limits);
      Console.WriteLine("Horizontal turning points:");
      foreach(PointEx p in limits) {
        Console.WriteLine("  " + p.X + " " + p.Y + " " + p.Id);
      }

      SurfaceCreator creator = new SurfaceCreator();
      creator.CreateSurface(horz,vert);
      Device dev = new Device();
      // Lock hands back the buffer's whole vertex array, so Length is its vertex count.
      Console.WriteLine("Axis vertices: " + creator.GetAxis(dev).Lock(0,0).Length);
      Console.WriteLine("Grid vertices: " + creator.GetGrid(dev).Lock(0,0).Length);
      CustomVertex.PositionColored[] mesh =
          (CustomVertex.PositionColored[])creator.GetVertexBuffer(dev,vert,limits).Lock(0,0);
      Console.WriteLine("Mesh vertices: " + mesh.Length);
      Console.WriteLine("First mesh vertex: " + mesh[0].X + " " + mesh[0].Y + " " + mesh[0].Z +
                        " colour #" + mesh[0].Color.ToString("X8"));
      return 0;
    }
  }
}
