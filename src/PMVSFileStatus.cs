/*
 * Per-file state, which StatusComparer sorts in this declared order.
 */
namespace Perversy
{
    public enum PMVSFileStatus
    {
        Ok,
        Changed,
        New,
        Deleted,
        Error
    }
}
