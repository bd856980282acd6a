/*
 * Marks an entity whose version callers can advance in one call.
 */
namespace QuateLio
{
    public interface IVersionedEntity
    {
        void IncrementVersion();
    }
}
