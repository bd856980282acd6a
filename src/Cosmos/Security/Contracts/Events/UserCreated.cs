namespace Cosmos.Security.Contracts.Events
{
    /// <summary>
    /// Carries the full user state from UserSaved plus the welcome email switch.
    /// </summary>
    public class UserCreated : UserSaved
    {
        /// <summary>
        /// Defaults to true. Can be set to false to not send an email.
        /// </summary>
        public bool SendWelcomeEmail { get; set; } = true;
    }
}
