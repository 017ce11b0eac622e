namespace Dorbevia.NvcompressFrontEnd
{
  /// <summary>
  /// What the batch does with an output file that already exists.
  /// </summary>
  public enum FileOverwrite
  {
    Overwrite,
    Skip,
    Conform,
  }
}
