/*
 * Contract for types that load and save themselves through a BinaryFiler.
 */
namespace Calnoza.Utils.IO
{
    public interface IBinaryFiler
    {
        void Load(BinaryFiler aFiler);
        void Save(BinaryFiler aFiler);
    }
}
