namespace Galmevo.SPCosmos.Classes
{
    /// <summary>
    /// One error of a failed API call's body.
    /// </summary>
    public class ApiExceptionError
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
