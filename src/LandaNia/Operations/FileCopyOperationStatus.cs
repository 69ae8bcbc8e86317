/*
 * Outcomes of a file copy; FormClipArchive acts on Complete, AlreadyCopied and Error, and treats
 * any other as unsuccessful.
 */
namespace LandaNia.Operations
{
    public enum FileCopyOperationStatus
    {
        FileCopyOperationStatusUndefined,
        FileCopyOperationStatusRunning,
        FileCopyOperationStatusComplete,
        FileCopyOperationStatusError,
        FileCopyOperationStatusCancelled,
        FileCopyOperationStatusAlreadyCopied,
        FileCopyOperationStatusPrepareOK
    }
}
