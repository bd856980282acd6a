/*
 * Helix file kinds; unknown is -1, so the default value 0 means design.
 */
namespace Cosmos.Files.Contracts
{
    public enum HelixFileType
    {
        unknown = -1,
        design,
        actual
    }
}
