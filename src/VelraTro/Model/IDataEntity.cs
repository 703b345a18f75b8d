namespace VelraTro.Model
{
    /// <summary>
    /// An entity that tracks its own changes; implemented by the library's callers.
    /// </summary>
    public interface IDataEntity
    {
        /// <summary>
        /// Forgets the changes tracked so far.
        /// </summary>
        void Clear();
    }
}
