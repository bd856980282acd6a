using Cosmos.Contracts.Api.Swagger;

namespace Cosmos.ExternalApi.Contracts
{
    [ExcludeFromApiDocument("customer")]
    public enum SupportTicketApplicationName
    {
        /// <summary>
        /// Unknown is -1, so the default value 0 is SP_Galmevo; later members count up from 0.
        /// </summary>
        Unknown = -1,
        SP_Galmevo = 0,
        SP_Prm,
        SP_Std,
        SP_T,
        SP_UG,
        Fountain,
        Fountain_Galmevo,
        Fountain_UG,
        Fountain_UG_Galmevo,
    }
}
