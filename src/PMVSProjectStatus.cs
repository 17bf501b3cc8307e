/*
 * Box-wide state: the tests see OK before edits and Changed after them.
 */
namespace Perversy
{
    public enum PMVSProjectStatus
    {
        OK,
        Changed,
        Error
    }
}
