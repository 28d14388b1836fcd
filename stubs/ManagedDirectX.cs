// Stand-in for Managed DirectX (Microsoft.DirectX.Direct3D), which needs Windows and is not served.
// It holds only what SurfaceCreator calls: a vertex buffer keeps its vertices in memory, and
// nothing is drawn.
namespace Microsoft.DirectX.Direct3D {
  using System;

  public class Device {
  }

  public enum Usage {
    WriteOnly = 1
  }

  public enum Pool {
    Managed
  }

  [Flags]
  public enum VertexFormats {
    Position = 1,
    Diffuse = 2
  }

  public class CustomVertex {
    public struct PositionColored {
      public const VertexFormats Format = VertexFormats.Position | VertexFormats.Diffuse;
      public float X,Y,Z;
      public int Color;
    }
  }

  public class VertexBuffer {
    Array _data;

    public VertexBuffer(Type vertexType,int count,Device device,Usage usage,VertexFormats format,
                        Pool pool) {
      _data = Array.CreateInstance(vertexType,count);
    }

    /* Returns the same array each time, so what was written can be read back */
    public Array Lock(int offset,int flags) {
      return _data;
    }

    public void Unlock() {
    }
  }
}
