namespace Dorbevia.NvcompressFrontEnd.Properties
{
  /// <summary>
  /// Strongly typed access to the strings in Resources.resx.
  /// </summary>
  internal class Resources
  {
    private static global::System.Resources.ResourceManager resourceManager =
      new global::System.Resources.ResourceManager("Dorbevia.NvcompressFrontEnd.Properties.Resources", typeof(Resources).Assembly);

    internal static string OutFileNameColumn_Text
    {
      get
      {
        return resourceManager.GetString("OutFileNameColumn_Text");
      }
    }

    internal static string InFileNameColumn_Text
    {
      get
      {
        return resourceManager.GetString("InFileNameColumn_Text");
      }
    }

    internal static string CompressFormatColumn_Text
    {
      get
      {
        return resourceManager.GetString("CompressFormatColumn_Text");
      }
    }

    internal static string InFileFolderColumn_Text
    {
      get
      {
        return resourceManager.GetString("InFileFolderColumn_Text");
      }
    }

    internal static string FileNameOverlapWarning
    {
      get
      {
        return resourceManager.GetString("FileNameOverlapWarning");
      }
    }

    internal static string StopProcessing
    {
      get
      {
        return resourceManager.GetString("StopProcessing");
      }
    }

    internal static string StartProcess
    {
      get
      {
        return resourceManager.GetString("StartProcess");
      }
    }

    internal static string StopProcess
    {
      get
      {
        return resourceManager.GetString("StopProcess");
      }
    }

    internal static string AlreadyExists
    {
      get
      {
        return resourceManager.GetString("AlreadyExists");
      }
    }

    internal static string Finish
    {
      get
      {
        return resourceManager.GetString("Finish");
      }
    }

    internal static string FileNameInvalid
    {
      get
      {
        return resourceManager.GetString("FileNameInvalid");
      }
    }

    internal static string RequestFileName
    {
      get
      {
        return resourceManager.GetString("RequestFileName");
      }
    }

    internal static string FileNameTooLong
    {
      get
      {
        return resourceManager.GetString("FileNameTooLong");
      }
    }

    internal static string Overwrite
    {
      get
      {
        return resourceManager.GetString("Overwrite");
      }
    }

    internal static string Skip
    {
      get
      {
        return resourceManager.GetString("Skip");
      }
    }

    internal static string Conform
    {
      get
      {
        return resourceManager.GetString("Conform");
      }
    }
  }
}
