/*
 * Layer kinds; Image is 0, the default for an unset value.
 */
namespace Cosmos.Files.Contracts.MapLayer
{
    public enum LayerType
    {
        Image,
        Polyline
    }
}
