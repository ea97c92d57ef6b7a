/*
 * Builds a backslash-separated relative path from one absolute directory to another.
 * GetRelativePath gets the shared leading directory from GetCommonBaseDirectory. It climbs from
 * the source up to that directory, adding one "..\" per level, then appends what
 * GetRemainingDirectories leaves of the target.
 */
using System;
using System.IO;

namespace torneTec.Veos.Components.SimulationControl.Internal
{
  internal static class DirectoryHelper
  {
    internal static bool GetRelativePath(string fromDirectory, string targetDirectory, out string relativePath)
    {
      bool hasRelativePath = false;
      relativePath = string.Empty;

      // Empty when the paths share no leading characters; the method then returns false with
      // relativePath empty. Example: C:\proj\sim\out to C:\proj\data\in gives base C:\proj, two
      // climbs and ..\..\data\in.
      var commonBaseDirectory = GetCommonBaseDirectory(fromDirectory, targetDirectory);

      if (!string.IsNullOrEmpty(commonBaseDirectory))
      {
        var iter = fromDirectory;

        while (!commonBaseDirectory.Equals(iter))
        {
          var parentIterDir = new DirectoryInfo(iter).Parent;

          // Stops the climb at a drive root, where DirectoryInfo has no parent.
          if (parentIterDir == null)
            break;

          iter = parentIterDir.FullName;

          relativePath += @"..\";
        }

        var remainingDir = GetRemainingDirectories(commonBaseDirectory, targetDirectory);

        relativePath = relativePath + remainingDir;

        hasRelativePath = true;
      }

      return hasRelativePath;
    }

    private static string GetCommonBaseDirectory(string fromDirectory, string targetDirectory)
    {
      var commonBaseDir = string.Empty;

      for (var i = 0; i < Math.Min(fromDirectory.Length, targetDirectory.Length); i++)
      {
        if (fromDirectory.ToLower()[i] != targetDirectory.ToLower()[i])
          break;

        commonBaseDir += fromDirectory[i];
      }

      // If the match ends inside a segment, as C:\proj1 and C:\proj2 matching C:\proj, cut back to
      // the last separator, giving C:\.
      if ((commonBaseDir.Length < fromDirectory.Length && fromDirectory[commonBaseDir.Length] != '\\') ||
          (commonBaseDir.Length < targetDirectory.Length && targetDirectory[commonBaseDir.Length] != '\\'))
      {
        commonBaseDir = commonBaseDir.Substring(0, commonBaseDir.LastIndexOf('\\') + 1);
      }

      commonBaseDir = commonBaseDir.Trim(new[] {'\\'});

      return commonBaseDir;
    }

    private static string GetRemainingDirectories(string commonBaseDirectory, string target)
    {
      var remainingDir = string.Empty;

      if (target.ToLower().Contains(commonBaseDirectory.ToLower()))
        remainingDir = target.Substring(commonBaseDirectory.Length);

      remainingDir = remainingDir.Trim(new[] {'\\'});
      return remainingDir;
    }
  }
}
