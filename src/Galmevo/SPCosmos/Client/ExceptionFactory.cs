using System;
using RestSharp;

namespace Galmevo.SPCosmos.Client
{
    /// <summary>
    /// Turns a failed response into the exception the API call throws; null means the call succeeded.
    /// </summary>
    public delegate Exception ExceptionFactory(string methodName, IRestResponse response);
}
