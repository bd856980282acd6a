namespace Cosmos.Authentication {
    public partial class ActiveLogin {
        /// <summary>
        /// The authority (sign-in server) this login was made against.
        /// </summary>
        public string Authority { get; set; }
    }
}
