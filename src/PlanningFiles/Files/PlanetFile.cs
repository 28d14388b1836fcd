/*
 * Loads a text file of keyword lines and two sections of angle/value lines, then resamples a
 * section onto a regular grid. LoadFromFile reads all lines through StringList, and doLoadFromFile
 * finds the HORIZONTAL and VERTICAL sections (or HOR_LOBE and VER_LOBE), fills the two point
 * collections and reads frequency, widths and gain from keyword lines anywhere in the file.
 * GetUniformHorzPoints and GetUniformVertPoints turn a loaded section into 181 points two degrees
 * apart.
 */
namespace PlanningFiles.Files {
  using Commom.Classes;
  using System;
  using System.Text.RegularExpressions;
  using Common.Utils;
  using Common.Types;

  public class PlanetFile {
    float _frequency;
    float _horzWidth;
    float _vertWidth;
    float _gain;
    GainType _gainType;
    /* Эти данные мы получаем из файла */
    PointCollection _horzPoints;
    PointCollection _vertPoints;

    public PlanetFile() {
      _frequency = 0;
      _horzWidth = 0;
      _vertWidth = 0;
      _gainType = GainType.None;

      _horzPoints = new PointCollection();
      _vertPoints = new PointCollection();
    }

    public float Frequency {
      get { return _frequency; }
      set { _frequency = value; }
    }
    public float HorzWidth {
      get { return _horzWidth; }
      set { _horzWidth = value; }
    }
    public float VertWidth {
      get { return _vertWidth; }
      set { _vertWidth = value; }
    }
    public float Gain {
      get { return _gain; }
      set { _gain = value; }
    }
    public GainType GainType {
      get { return _gainType; }
      set { _gainType = value; }
    }

    public PointCollection HorzPoints {
      get { return _horzPoints; }
    }

    public PointCollection VertPoints {
      get { return _vertPoints; }
    }

    /* Метод для получения параметров из заголовка */
    string getHeaderValue(string name,StringList list) {
      string res = "";
      string s,v;
      string pattern = @"^\s*([^\s]+)\s+([^\s]+)";
      Match m;
      Regex regex = new Regex(pattern);
      
      for(int i = 0;i < list.Count;i++) {
        s = list[i];
        m = regex.Match(s);
        if(m.Success) {
          v = m.Groups[1].Value;
          if(v.ToUpper() == name.ToUpper()) {
            res = m.Groups[2].Value;
            break;
          }
        }
      }
      return res;
    }

    /// <summary>
    /// Only the first line starting with GAIN counts: without a numeric second token it stops with
    /// false, gain 0 and GainType.None; otherwise a third token DBI or DBD sets the type and
    /// anything else leaves None.
    /// </summary>
    bool parseGain(out float gain,out GainType gt,StringList  list) {
      bool res = false;
      string s;
      string pattern = @"\s+";
      Regex regex = new Regex(pattern);
      gain = 0;
      gt = GainType.None;
      foreach(string line in list) {
        s = line.Trim();
        string[] v = regex.Split(s);
        if(v.Length >= 1) {
          s = v[0];
          if(s.ToUpper() == "GAIN") {
            if(v.Length < 2 || !Utils.IsNumber(v[1])) break;
            gain = Utils.ToFloat(v[1]);
            gt = GainType.None;
            if(v.Length >= 3) {
              s = v[2].ToUpper();
              if(s == "DBI") gt = GainType.Dbi;
              else if(s == "DBD") gt = GainType.Dbd;
            }
            res = true;
            break;
          }
        }
      }
      return res;
    }

    /* Метод для получения индекса начала секции HORIZONTAL */
    int getSectionIndex(StringList list,string section) {
      string sect = section.ToUpper();
      string t;
      int index;
      int ind = -1;

      for(int i = 0;i < list.Count;i++) {
        t = list[i].ToUpper().TrimStart();
        index = t.IndexOf(sect);
        if(index == 0) {
          ind = i;
          break;
        }
      }
      return ind;
    }

    /* метод для загрузки точек из секции */
    void loadPointSection(PointCollection points,int fromIndex,int toIndex,StringList list) {
      string s;
      // toIndex is inclusive. A line is kept only when it holds exactly two tokens that
      // Utils.IsNumber accepts, and if fromIndex lies past last the collection ends empty.
      int last = Math.Min(toIndex,list.Count - 1);
      string pattern = @"^\s*([^\s]+)\s+([^\s]+)\s*$";
      Regex regex = new Regex(pattern);
      Match m;
      double angle,pwr;

      points.Clear();
      for(int i = fromIndex;i <= last;i++) {
        s = list[i];
        m = regex.Match(s);
        if(m.Success) {
          if(Utils.IsNumber(m.Groups[1].Value,out angle) &&
             Utils.IsNumber(m.Groups[2].Value,out pwr))
          {
            points.Add(new System.Drawing.PointF((float)angle,(float)pwr));
          }
        }
      }
    }

    /* Метод для загрузки информации из файла */
    void doLoadFromFile(string fileName) {
      StringList list = new StringList();
      list.LoadFromFile(fileName);
      string s;
      float gain; GainType gt;

      int horzIndex = getSectionIndex(list,"HORIZONTAL");
      if(horzIndex == -1) horzIndex = getSectionIndex(list,"HOR_LOBE");
      if(horzIndex == -1) {
        throw new Exception("HORIZONTAL section not found");
      }
      int vertIndex = getSectionIndex(list,"VERTICAL");
      if(vertIndex == -1) vertIndex = getSectionIndex(list,"VER_LOBE");
      if(vertIndex == -1) {
        throw new Exception("VERTICAL section not found");
      }

      // The horizontal range stops at the vertical header, so the horizontal section must come
      // first or its points come out empty.
      loadPointSection(_horzPoints,horzIndex,vertIndex,list);
      loadPointSection(_vertPoints,vertIndex,list.Count,list);

      s = getHeaderValue("FREQUENCY",list);
      if(s.Length > 0 && Utils.IsNumber(s)) {
        _frequency = Utils.ToFloat(s);
      }
      // H_WIDTH takes precedence over BEAM_WIDTH; a field whose keyword is missing or not numeric
      // keeps its previous value.
      s = getHeaderValue("H_WIDTH",list);
      if(s.Length == 0) s = getHeaderValue("BEAM_WIDTH",list);
      if(s.Length > 0 && Utils.IsNumber(s)) {
        _horzWidth = Utils.ToFloat(s);
      }
      s = getHeaderValue("V_WIDTH",list);
      if(s.Length > 0 && Utils.IsNumber(s)) {
        _vertWidth = Utils.ToFloat(s);
      }

      if(parseGain(out gain,out gt,list)) {
        _gain = gain;
        _gainType = gt;
      }
    }

    /* метод для загрузки данных из файла */
    public bool LoadFromFile(string fileName) {
      bool res = true;

      try {
        doLoadFromFile(fileName);
      }
      catch {
        res = false;
      }
      return res;
    }

    /* Метод для получения равномерного набора точек */
    void GetUniformPoints(PointCollection source,PointCollection target) {
      // source needs at least 360 points indexed by degree. Indices 180..359 become angles
      // -180..-1 and 0..180 stay as they are; only even angles are kept, 90 + 91 = 181 points with
      // Y = -|source Y|, e.g. source[182].Y = 3 yields (-178, -3).
      target.Clear();
      int i;
      float p;

      i = -180;
      for(int j = 180;j <= 359;j++) {
        if(i % 2 == 0) {
          p = -Math.Abs(source[j].Y);
          target.Add(i,p);
        }
        i++;
      }
      for(int j = 0;j < 181;j++) {
        if(i % 2 == 0) {
          p = -Math.Abs(source[j].Y);
          target.Add(i,p);
        }
        i++;
      }
    }

    public void GetUniformVertPoints(PointCollection points) {
      GetUniformPoints(_vertPoints,points);
    }

    public void GetUniformHorzPoints(PointCollection points) {
      GetUniformPoints(_horzPoints,points);
    }

  }
  
}
