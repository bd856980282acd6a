/*
 * Marks an entity that can advance its own version on request.
 */
namespace QuateLio;

public interface IVersionedEntity
{
	void IncrementVersion();
}
