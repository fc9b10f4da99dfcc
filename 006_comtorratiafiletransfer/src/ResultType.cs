/*
 * Outcome of an operation: succeeded, failed, or canceled.
 */
namespace com.torratia.filetransfer;

public enum ResultType
{
    Success,
    Failed,
    Canceled
}
