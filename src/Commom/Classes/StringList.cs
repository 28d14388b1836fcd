namespace Commom.Classes {
  using System.IO;
  using System.Collections;
  using System.Text;

  /// <summary>
  /// Ordered list of strings with typed access, used to hold a pattern file one line per entry.
  /// </summary>
  public class StringList : CollectionBase {
    /// <summary>
    /// Constructor of the class for getting a list of strings
    /// </summary> 
    public StringList() : base() {
    }

    /// <summary>
    /// Property for setting and getting some value.
    /// </summary> 
    public string this[int index] {
      get {
        return (string) List[index];
      }
      set {
        List[index] = value;
      }
    }

    /// <summary>
    /// Method for adding string to the collection
    /// </summary> 
    public int Add(string s) {
      return List.Add(s);
    }

    /// <summary>
    /// Method to load strings from a file
    /// </summary> 
    public void LoadFromFile(string fileName) {
      string s;
      
      // If reading throws, neither the reader nor the stream is closed.
      FileStream stream = new FileStream(fileName,FileMode.Open,FileAccess.Read);
      StreamReader reader = new StreamReader(stream,Encoding.Default);
      stream.Position = 0;
      s = reader.ReadLine();
      while(s != null) {
        List.Add(s);
        s = reader.ReadLine();
      }
      reader.Close();
      stream.Close();
    }

    /// <summary>
    /// Method to save strings to a file
    /// </summary> 
    public void SaveToFile(string fileName) {
      FileStream stream = new FileStream(fileName,FileMode.Create,FileAccess.Write);
      StreamWriter writer = new StreamWriter(stream,Encoding.Default);
      for(int i=0;i<Count;i++) {
        writer.WriteLine(this[i]);
      }
      writer.Close();
      stream.Close();
    }

  }
}
