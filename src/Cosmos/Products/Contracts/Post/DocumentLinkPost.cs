/*
 * A named link to a document, attached to a product request.
 */
namespace Cosmos.Products.Contracts.Post
{
    public class DocumentLinkPost
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
