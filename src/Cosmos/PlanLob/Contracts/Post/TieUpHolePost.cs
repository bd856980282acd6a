namespace Cosmos.PlanLob.Contracts.Post
{
    /// <summary>
    /// Used for inserting new Tie Up Holes
    /// </summary>
    public class TieUpHolePost
    {
        /// <summary>
        /// Only the name is sent; the identifier comes back on the Get contract.
        /// </summary>
        public string Name { get; set; }
    }
}
