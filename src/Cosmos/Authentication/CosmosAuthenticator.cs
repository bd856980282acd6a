namespace Cosmos.Authentication {
    /// <summary>
    /// Holds the Cosmos sign-in of this session. ActiveLogin stays null until a sign-in succeeds.
    /// </summary>
    public partial class CosmosAuthenticator {
        public static CosmosAuthenticator Instance { get; } = new CosmosAuthenticator();

        public ActiveLogin ActiveLogin { get; set; }
    }
}
