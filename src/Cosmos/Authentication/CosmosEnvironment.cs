namespace Cosmos.Authentication {
    /// <summary>
    /// The Cosmos environments that app.config can hold URIs for; the "name" attribute of each
    /// environment element is one of these.
    /// </summary>
    public enum CosmosEnvironment {
        Production,
        Development,
        Test
    }
}
