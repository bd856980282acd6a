/*
 * Pairs a display Name with a Url string.
 */
namespace Cosmos.Products.Contracts.Get
{
    public class DocumentLink
    {
        public string Name { get; set; }

        public string Url { get; set; }
    }
}
