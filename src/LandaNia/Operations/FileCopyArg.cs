/*
 * Carries the source and destination paths handed to FileCopyOperation.DoWork through
 * DoWorkEventArgs.Argument; both are plain settable properties with no validation.
 */
namespace LandaNia.Operations
{
    // FileCopyOperation に渡す引数
    public class FileCopyArg
    {
        [System.ComponentModel.DefaultValue(null)]
        public string SourceFilePath { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        public string DestinationFilePath { get; set; }

        public FileCopyArg(string sourcePath, string destPath)
        {
            SourceFilePath = sourcePath;
            DestinationFilePath = destPath;
        }
    }
}
