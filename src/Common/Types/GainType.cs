namespace Common.Types {
  /* Unit of the antenna gain given in a pattern file */
  public enum GainType {
    None,
    Dbi,
    Dbd
  }
}
