/*
 * Extension methods that give each platform upload and download contract a ToJson call. Every
 * overload forwards to the shared ApiHelperClasses.ToJson, so all payloads are serialized through
 * one helper.
 */
using Cosmos.Holes.Contracts.Get;
using Cosmos.Holes.Contracts.Post;
using Cosmos.PlanLob.Contracts.Post;
using Cosmos.Products.Contracts.Get;
using ApiHelperClasses = global::SPCosmos.Classes.ApiHelperClasses;

namespace Cosmos.XApi
{
    /// <summary>
    /// JSON text of the payloads sent to and read from the platform, as saved in test runs.
    /// </summary>
    public static class ApiJsonExtensions
    {
        /// <summary>
        /// Extension overloads are chosen at compile time by the static type, so a payload held in
        /// a variable typed as object does not bind to any of these.
        /// </summary>
        public static string ToJson(this PlanPost plan) => ApiHelperClasses.ToJson(plan);

        public static string ToJson(this SurfaceTieUpPost tieUp) => ApiHelperClasses.ToJson(tieUp);

        public static string ToJson(this DrillDataPostArray drillData) => ApiHelperClasses.ToJson(drillData);

        public static string ToJson(this HoleMeasurementPostArray measurements) => ApiHelperClasses.ToJson(measurements);

        public static string ToJson(this HoleArray holes) => ApiHelperClasses.ToJson(holes);

        public static string ToJson(this DrillDataArray drillData) => ApiHelperClasses.ToJson(drillData);

        public static string ToJson(this HoleMeasurementArray measurements) => ApiHelperClasses.ToJson(measurements);

        public static string ToJson(this SiteProductsArray products) => ApiHelperClasses.ToJson(products);
    }
}
