namespace Perversy
{
    public class PConstants
    {
        /// <summary>
        /// Taken by every public member of PRepository.
        /// </summary>
        public static readonly object RepositoryLock = new object();
    }
}
